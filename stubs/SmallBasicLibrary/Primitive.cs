// Stand-in for Microsoft Small Basic's runtime library (Microsoft.SmallBasic.Library): only what App.cs calls.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Microsoft.SmallBasic.Library
{
	/// <summary>
	/// A Small Basic value: a number, a text or an array of values; unset, it is empty.
	/// </summary>
	public struct Primitive
	{
		private readonly string text;
		private readonly Dictionary<string, Primitive> items;

		private Primitive(string text, Dictionary<string, Primitive> items)
		{
			this.text = text;
			this.items = items;
		}

		/// <summary>
		/// Gets the value as a number: 0 where it is not one.
		/// </summary>
		internal double Number
		{
			get
			{
				double number;
				IsNumber(out number);
				return number;
			}
		}

		/// <summary>
		/// Gets the number of items of an array value.
		/// </summary>
		internal int Count
		{
			get
			{
				return items == null ? 0 : items.Count;
			}
		}

		/// <summary>
		/// Makes a number value.
		/// </summary>
		public static implicit operator Primitive(double value)
		{
			// Numbers are doubles here, where Small Basic keeps decimals, so long fractions such
			// as the speed decay round differently.
			return new Primitive(value.ToString("R", CultureInfo.InvariantCulture), null);
		}

		/// <summary>
		/// Makes a text value.
		/// </summary>
		public static implicit operator Primitive(string value)
		{
			return new Primitive(value, null);
		}

		/// <summary>
		/// Adds two numbers, or joins the two as text when either is not a number.
		/// </summary>
		public static Primitive operator +(Primitive a, Primitive b)
		{
			double x, y;
			if (a.IsNumber(out x) && b.IsNumber(out y))
			{
				return x + y;
			}
			return a.ToString() + b.ToString();
		}

		/// <summary>
		/// Subtracts one number from another.
		/// </summary>
		public static Primitive operator -(Primitive a, Primitive b)
		{
			return a.Number - b.Number;
		}

		/// <summary>
		/// Negates a number.
		/// </summary>
		public static Primitive operator -(Primitive a)
		{
			return -a.Number;
		}

		/// <summary>
		/// Multiplies two numbers.
		/// </summary>
		public static Primitive operator *(Primitive a, Primitive b)
		{
			return a.Number * b.Number;
		}

		/// <summary>
		/// Divides one number by another.
		/// </summary>
		public static Primitive operator /(Primitive a, Primitive b)
		{
			return a.Number / b.Number;
		}

		/// <summary>
		/// Gives "True" when the first number is less.
		/// </summary>
		public static Primitive operator <(Primitive a, Primitive b)
		{
			return Truth(a.Number < b.Number);
		}

		/// <summary>
		/// Gives "True" when the first number is greater.
		/// </summary>
		public static Primitive operator >(Primitive a, Primitive b)
		{
			return Truth(a.Number > b.Number);
		}

		/// <summary>
		/// Gives "True" when the first number is less or equal.
		/// </summary>
		public static Primitive operator <=(Primitive a, Primitive b)
		{
			return Truth(a.Number <= b.Number);
		}

		/// <summary>
		/// Gives "True" when the first number is greater or equal.
		/// </summary>
		public static Primitive operator >=(Primitive a, Primitive b)
		{
			return Truth(a.Number >= b.Number);
		}

		/// <summary>
		/// Gives "True" when two numbers are equal, or two texts are equal ignoring case.
		/// </summary>
		public static Primitive operator ==(Primitive a, Primitive b)
		{
			double x, y;
			if (a.IsNumber(out x) && b.IsNumber(out y))
			{
				return Truth(x == y);
			}
			return Truth(string.Equals(a.ToString(), b.ToString(), StringComparison.OrdinalIgnoreCase));
		}

		/// <summary>
		/// Gives "True" when the two values are not equal.
		/// </summary>
		public static Primitive operator !=(Primitive a, Primitive b)
		{
			return Truth(!ConvertToBoolean(a == b));
		}

		/// <summary>
		/// Gives "True" when both values are true.
		/// </summary>
		public static Primitive op_And(Primitive a, Primitive b)
		{
			return Truth(ConvertToBoolean(a) && ConvertToBoolean(b));
		}

		/// <summary>
		/// Gives "True" when either value is true.
		/// </summary>
		public static Primitive op_Or(Primitive a, Primitive b)
		{
			return Truth(ConvertToBoolean(a) || ConvertToBoolean(b));
		}

		/// <summary>
		/// Tells whether the value is the text "true", in any case.
		/// </summary>
		public static bool ConvertToBoolean(Primitive value)
		{
			return string.Equals(value.text, "true", StringComparison.OrdinalIgnoreCase);
		}

		/// <summary>
		/// Gets the item of an array at an index, or an empty value.
		/// </summary>
		public static Primitive GetArrayValue(Primitive array, Primitive index)
		{
			Primitive value;
			if (array.items != null && array.items.TryGetValue(index.ToString(), out value))
			{
				return value;
			}
			return new Primitive();
		}

		/// <summary>
		/// Gives a copy of an array with the item at an index set; the array passed in stays as it was.
		/// </summary>
		public static Primitive SetArrayValue(Primitive value, Primitive array, Primitive index)
		{
			var items = array.items == null ? new Dictionary<string, Primitive>(StringComparer.OrdinalIgnoreCase) : new Dictionary<string, Primitive>(array.items, StringComparer.OrdinalIgnoreCase);
			items[index.ToString()] = value;
			return new Primitive(null, items);
		}

		/// <summary>
		/// Gives the value as text, numbers in the invariant culture.
		/// </summary>
		public override string ToString()
		{
			// An array value gives empty text here, where Small Basic writes its items out as
			// text.
			return text ?? string.Empty;
		}

		/// <summary>
		/// Tells whether an object is an equal value.
		/// </summary>
		public override bool Equals(object obj)
		{
			return obj is Primitive && ConvertToBoolean(this == (Primitive)obj);
		}

		/// <summary>
		/// Gives a hash that equal values share.
		/// </summary>
		public override int GetHashCode()
		{
			double number;
			return IsNumber(out number) ? number.GetHashCode() : ToString().ToLowerInvariant().GetHashCode();
		}

		/// <summary>
		/// Reads the value as a number.
		/// </summary>
		private bool IsNumber(out double number)
		{
			return double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out number);
		}

		/// <summary>
		/// Gives "True" or "False".
		/// </summary>
		private static Primitive Truth(bool value)
		{
			return value ? "True" : "False";
		}
	}
}
