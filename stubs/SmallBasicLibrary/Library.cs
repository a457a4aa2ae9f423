// Stand-in for Microsoft Small Basic's runtime library (Microsoft.SmallBasic.Library): only what App.cs calls.
using System;
using System.Windows.Forms;

namespace Microsoft.SmallBasic.Library
{
	/// <summary>
	/// The mouse pointer.
	/// </summary>
	public static class Mouse
	{
		/// <summary>
		/// Gets the pointer's x on the screen.
		/// </summary>
		public static Primitive MouseX
		{
			get
			{
				return GraphicsWindow.Run(() => Cursor.Position.X);
			}
		}

		/// <summary>
		/// Gets the pointer's y on the screen.
		/// </summary>
		public static Primitive MouseY
		{
			get
			{
				return GraphicsWindow.Run(() => Cursor.Position.Y);
			}
		}
	}

	/// <summary>
	/// Mathematical functions.
	/// </summary>
	public static class Math
	{
		private static readonly Random random = new Random();

		/// <summary>
		/// Gives a whole number from 1 to a maximum.
		/// </summary>
		public static Primitive GetRandomNumber(Primitive maxNumber)
		{
			return random.Next((int)maxNumber.Number) + 1;
		}
	}

	/// <summary>
	/// Functions on array values.
	/// </summary>
	public static class Array
	{
		/// <summary>
		/// Gives the number of items in an array.
		/// </summary>
		public static Primitive GetItemCount(Primitive array)
		{
			return array.Count;
		}
	}

	/// <summary>
	/// The text window: the console.
	/// </summary>
	public static class TextWindow
	{
		private static bool visible;

		/// <summary>
		/// Clears the text window.
		/// </summary>
		public static void Clear()
		{
			visible = true;
			Console.Clear();
		}

		/// <summary>
		/// Writes a line to the text window.
		/// </summary>
		public static void WriteLine(Primitive data)
		{
			visible = true;
			Console.WriteLine(data.ToString());
		}

		/// <summary>
		/// Waits for a key where the text window is in use.
		/// </summary>
		public static void PauseIfVisible()
		{
			if (visible)
			{
				Console.WriteLine("Press any key to continue...");
				Console.Read();
			}
		}
	}
}

namespace Microsoft.SmallBasic.Library.Internal
{
	/// <summary>
	/// The start and end of a Small Basic program.
	/// </summary>
	public static class SmallBasicApplication
	{
		/// <summary>
		/// Begins the program: nothing to prepare, the graphics window opens on first use.
		/// </summary>
		public static void BeginProgram()
		{
		}

		/// <summary>
		/// Ends the program once its graphics window, where one was opened, is closed.
		/// </summary>
		public static void EndProgram()
		{
			GraphicsWindow.Wait();
		}
	}
}
