using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Microsoft.SmallBasic.Library;
using Xunit;

/// <summary>
/// Tests the program's jobs on one shared run of it, started as its Main starts it.
/// </summary>
public class ProgramTests
{
	private static readonly string[] colours = { "#0099FF", "#FB642B", "#8FEF61", "#FFC914", "#51CBFF" };

	/// <summary>
	/// Starts the program once for all tests, on a background thread because _Main never returns.
	/// </summary>
	static ProgramTests()
	{
		new Thread(_SmallBasicProgram._Main) { IsBackground = true }.Start();
	}

	/// <summary>
	/// Waits until the program has made its first tick.
	/// </summary>
	public ProgramTests()
	{
		// xUnit builds a new instance for each test, so each test first waits for a tick.
		Assert.True(Until(() => Clock() > 0), "the program made no tick");
	}

	/// <summary>
	/// Animation window: 854×480, 46 circles in the five colours, a moving clock.
	/// </summary>
	[Fact]
	public void OpensTheWindowWith46CirclesInTheFiveColoursAndAMovingClock()
	{
		var clock = Clock();
		Assert.Equal("854", GraphicsWindow.Width.ToString());
		Assert.Equal("480", GraphicsWindow.Height.ToString());
		var tan = Field("tan");
		Assert.Equal("46", Array.GetItemCount(tan).ToString());
		Assert.All(Enumerable.Range(0, 46), i => Assert.Contains(Item(tan, i, 4).ToString(), colours));
		Assert.True(Until(() => Clock() > clock), "the clock stood still");
	}

	/// <summary>
	/// Respawn at the pointer: circles that came back lie on the line from the pointer along their velocity.
	/// </summary>
	[Fact]
	public void CirclesThatLeaveComeBackAtThePointer()
	{
		// Puts the pointer at 300,200 in the coordinates that the program uses for respawns.
		Cursor.Position = new Point((int)Number(GraphicsWindow.Left) + 300, (int)Number(GraphicsWindow.Top) + 200);
		// Respawns under way as the pointer moves finish first.
		Thread.Sleep(200);
		var before = Field("tan");
		var after = before;
		var back = new int[0];
		Assert.True(Until(() =>
		{
			after = Field("tan");
			// A circle counts as back when its velocity or its size changed.
			back = Enumerable.Range(0, 46).Where(i => new[] { 2, 3, 5 }.Any(k => Item(before, i, k).ToString() != Item(after, i, k).ToString())).ToArray();
			return back.Length >= 3;
		}), "fewer than 3 circles came back");
		// The one circle that the program is moving as the snapshot is taken may have its x moved and not yet its y.
		var off = back.Count(i => System.Math.Abs((Number(Item(after, i, 0)) - 300) * Number(Item(after, i, 3)) - (Number(Item(after, i, 1)) - 200) * Number(Item(after, i, 2))) > 1e-6);
		Assert.True(off <= 1, off + " of " + back.Length + " circles that came back are off the line from the pointer along their velocity");
	}

	/// <summary>
	/// Speed pulses and clock: the speed goes above 4 and below 1; the clock counts to 60 and moves on.
	/// </summary>
	[Fact]
	public void SpeedPulsesToEightAndFallsBelowOneWhileTheClockCountsSixtyTicksASecond()
	{
		double high = 0, low = double.MaxValue, seconds = Number(Field("seconds"));
		Assert.True(Until(() =>
		{
			var speed = Number(Field("speed"));
			high = System.Math.Max(high, speed);
			low = System.Math.Min(low, speed);
			// 60 is allowed, because the field may be read between adding a tick and rolling over.
			Assert.InRange(Number(Field("miliseconds")), 0, 60);
			// Only a pulse of 8 goes above 4 (7.47), and a decayed pulse of 2 goes below 1 (about
			// 0.71).
			return high > 4 && low < 1 && Number(Field("seconds")) > seconds;
		}), "speed between " + low + " and " + high);
	}

	/// <summary>
	/// Waits up to 20 seconds for a condition.
	/// </summary>
	private static bool Until(System.Func<bool> condition)
	{
		var watch = Stopwatch.StartNew();
		while (!condition())
		{
			if (watch.Elapsed.TotalSeconds > 20)
			{
				return false;
			}
			Thread.Sleep(1);
		}
		return true;
	}

	/// <summary>
	/// Gives the clock in ticks.
	/// </summary>
	private static double Clock()
	{
		return Number(Field("seconds")) * 60 + Number(Field("miliseconds"));
	}

	/// <summary>
	/// Reads one of the program's static fields.
	/// </summary>
	private static Primitive Field(string name)
	{
		// Fields are read by name, so renaming one in App.cs breaks these tests.
		return (Primitive)typeof(_SmallBasicProgram).GetField(name, BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
	}

	/// <summary>
	/// Reads an item of a circle.
	/// </summary>
	private static Primitive Item(Primitive tan, int i, int k)
	{
		return Primitive.GetArrayValue(Primitive.GetArrayValue(tan, i), k);
	}

	/// <summary>
	/// Reads a value as a number, 0 where it is not one.
	/// </summary>
	private static double Number(Primitive value)
	{
		double number;
		double.TryParse(value.ToString(), NumberStyles.Float, CultureInfo.InvariantCulture, out number);
		return number;
	}
}
