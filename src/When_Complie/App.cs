/*
 * Runs a Small Basic animation of 46 coloured circles that start at the window centre, fly off
 * with random velocities and respawn at the mouse pointer once fully off-screen. All state lives
 * in static Primitive fields. The circle table tan is a nested Small Basic array of rows 0 to 45,
 * each holding x, y, x velocity, y velocity, colour and diameter in slots 0 to 5. _Main fills the
 * table, then spins in a busy loop where every 30th pass is a tick. Each tick advances the clock
 * text, the speed pulse and every circle's position, and every second tick also redraws the window
 * before moving. Speed jumps to 2, 4 or 8 every 15 ticks and shrinks by a fifteenth each tick,
 * scaling both movement and the size of respawned circles.
 */
using Microsoft.SmallBasic.Library;
using Microsoft.SmallBasic.Library.Internal;

/// <summary>
/// The program: coloured circles that fly out from the centre, come back at the mouse pointer and speed up in pulses.
/// </summary>
internal sealed class _SmallBasicProgram
{
	/// <summary>
	/// Number of loop passes per tick. The pass counter fpstick is reset each time it reaches this
	/// value, so pacing is by iteration count, not by time.
	/// </summary>
	private static Primitive fps;
	private static Primitive fpstick;
	/// <summary>
	/// Number of ticks between redraws; deley counts up to it.
	/// </summary>
	private static Primitive ddy;
	private static Primitive deley;
	/// <summary>
	/// Booleans here are the strings "true" and "false", and flags are tested by equality with
	/// these two fields.
	/// </summary>
	private static Primitive @true;
	private static Primitive @false;
	/// <summary>
	/// Counts ticks and carries into seconds at 60, so it holds a tick count, not milliseconds.
	/// </summary>
	private static Primitive miliseconds;
	private static Primitive seconds;
	/// <summary>
	/// Speed multiplier. Movement uses speed/8 of each velocity, so a speed of 8 moves a circle by
	/// its full velocity per tick.
	/// </summary>
	private static Primitive speed;
	/// <summary>
	/// e counts ticks from 0 to 14 between pulses; xr counts pulses from 0 to 4 and picks each
	/// pulse's strength.
	/// </summary>
	private static Primitive e;
	private static Primitive xr;
	/// <summary>
	/// Set during a respawn when the x velocity was boosted, so the y velocity is not boosted as
	/// well.
	/// </summary>
	private static Primitive a;
	/// <summary>
	/// Half-range of random velocities. Since GetRandomNumber(n) returns 1 to n, -randomspeed +
	/// GetRandomNumber(2 * randomspeed) gives -19 to 20 for a value of 20.
	/// </summary>
	private static Primitive randomspeed;
	private static Primitive i;
	/// <summary>
	/// Circle table: tan[i] is a row with slot 0 x, 1 y, 2 x velocity, 3 y velocity, 4 colour and 5
	/// diameter.
	/// </summary>
	private static Primitive tan;
	private static Primitive r;
	private static Primitive debuging;
	/// <summary>
	/// Highest circle index, recomputed from the item count before each pass over the table.
	/// </summary>
	private static Primitive h;

	/// <summary>
	/// Sets up the window and the circles, then animates them for ever.
	/// </summary>
	internal static void _Main()
	{
		SmallBasicApplication.BeginProgram();
		_SmallBasicProgram.fps = 30;
		_SmallBasicProgram.fpstick = 0;
		_SmallBasicProgram.ddy = 2;
		_SmallBasicProgram.deley = 0;
		_SmallBasicProgram.@true = "true";
		_SmallBasicProgram.@false = "false";
		GraphicsWindow.Width = 854;
		GraphicsWindow.Height = 480;
		GraphicsWindow.FontName = "맑은 고딕";
		GraphicsWindow.FontSize = 16;
		GraphicsWindow.FontBold = _SmallBasicProgram.@false;
		_SmallBasicProgram.miliseconds = 0;
		_SmallBasicProgram.seconds = 0;
		_SmallBasicProgram.speed = 1;
		_SmallBasicProgram.e = 0;
		_SmallBasicProgram.xr = 0;
		_SmallBasicProgram.a = _SmallBasicProgram.@false;
		_SmallBasicProgram.randomspeed = 20;
		_SmallBasicProgram.i = 0;
		// Builds rows 0 to 45 inclusive, so the table holds 46 circles.
		while (true) {
			if (!Primitive.ConvertToBoolean(_SmallBasicProgram.i <= 45))
			{
				break;
			}
			// Small Basic arrays are values: each write reads row i, sets one slot in it, then
			// stores the changed row back into tan. 427 and 240 are half of the 854 by 480 window,
			// so every circle starts at the centre.
			_SmallBasicProgram.tan = Primitive.SetArrayValue(Primitive.SetArrayValue(427, Primitive.GetArrayValue(_SmallBasicProgram.tan, _SmallBasicProgram.i), 0), _SmallBasicProgram.tan, _SmallBasicProgram.i);
			_SmallBasicProgram.tan = Primitive.SetArrayValue(Primitive.SetArrayValue(240, Primitive.GetArrayValue(_SmallBasicProgram.tan, _SmallBasicProgram.i), 1), _SmallBasicProgram.tan, _SmallBasicProgram.i);
			// Random x velocity from -19 to 20 with randomspeed at 20; the next line draws the y
			// velocity the same way.
			_SmallBasicProgram.tan = Primitive.SetArrayValue(Primitive.SetArrayValue(-_SmallBasicProgram.randomspeed + Math.GetRandomNumber(_SmallBasicProgram.randomspeed * 2), Primitive.GetArrayValue(_SmallBasicProgram.tan, _SmallBasicProgram.i), 2), _SmallBasicProgram.tan, _SmallBasicProgram.i);
			_SmallBasicProgram.tan = Primitive.SetArrayValue(Primitive.SetArrayValue(-_SmallBasicProgram.randomspeed + Math.GetRandomNumber(_SmallBasicProgram.randomspeed * 2), Primitive.GetArrayValue(_SmallBasicProgram.tan, _SmallBasicProgram.i), 3), _SmallBasicProgram.tan, _SmallBasicProgram.i);
			// r is 1 to 5, so exactly one of the five checks below sets the colour.
			_SmallBasicProgram.r = Math.GetRandomNumber(5);
			if (Primitive.ConvertToBoolean(_SmallBasicProgram.r == 1))
			{
				_SmallBasicProgram.tan = Primitive.SetArrayValue(Primitive.SetArrayValue("#0099FF", Primitive.GetArrayValue(_SmallBasicProgram.tan, _SmallBasicProgram.i), 4), _SmallBasicProgram.tan, _SmallBasicProgram.i);
			}
			if (Primitive.ConvertToBoolean(_SmallBasicProgram.r == 2))
			{
				_SmallBasicProgram.tan = Primitive.SetArrayValue(Primitive.SetArrayValue("#FB642B", Primitive.GetArrayValue(_SmallBasicProgram.tan, _SmallBasicProgram.i), 4), _SmallBasicProgram.tan, _SmallBasicProgram.i);
			}
			if (Primitive.ConvertToBoolean(_SmallBasicProgram.r == 3))
			{
				_SmallBasicProgram.tan = Primitive.SetArrayValue(Primitive.SetArrayValue("#8FEF61", Primitive.GetArrayValue(_SmallBasicProgram.tan, _SmallBasicProgram.i), 4), _SmallBasicProgram.tan, _SmallBasicProgram.i);
			}
			if (Primitive.ConvertToBoolean(_SmallBasicProgram.r == 4))
			{
				_SmallBasicProgram.tan = Primitive.SetArrayValue(Primitive.SetArrayValue("#FFC914", Primitive.GetArrayValue(_SmallBasicProgram.tan, _SmallBasicProgram.i), 4), _SmallBasicProgram.tan, _SmallBasicProgram.i);
			}
			if (Primitive.ConvertToBoolean(_SmallBasicProgram.r == 5))
			{
				_SmallBasicProgram.tan = Primitive.SetArrayValue(Primitive.SetArrayValue("#51CBFF", Primitive.GetArrayValue(_SmallBasicProgram.tan, _SmallBasicProgram.i), 4), _SmallBasicProgram.tan, _SmallBasicProgram.i);
			}
			// Starting diameter is 10 or 20, as GetRandomNumber(2) returns 1 or 2.
			_SmallBasicProgram.tan = Primitive.SetArrayValue(Primitive.SetArrayValue(10 * Math.GetRandomNumber(2), Primitive.GetArrayValue(_SmallBasicProgram.tan, _SmallBasicProgram.i), 5), _SmallBasicProgram.tan, _SmallBasicProgram.i);
			_SmallBasicProgram.i = _SmallBasicProgram.i + 1;
		}
		// Debug text is written only when this holds the same string as @true.
		_SmallBasicProgram.debuging = _SmallBasicProgram.@false;
		// fpstick is reset to 0 inside the body as soon as it reaches fps, so this test stays true
		// and the loop keeps running.
		while (true) {
			if (!Primitive.ConvertToBoolean(_SmallBasicProgram.fpstick < _SmallBasicProgram.fps))
			{
				break;
			}
			// Every pass bumps the counter; only the pass that brings it up to fps does any of the
			// work below.
			_SmallBasicProgram.fpstick = _SmallBasicProgram.fpstick + 1;
			// While debugging, shows fps and the current pass count on every pass.
			if (Primitive.ConvertToBoolean(_SmallBasicProgram.debuging == _SmallBasicProgram.@true))
			{
				TextWindow.Clear();
				TextWindow.WriteLine("DEBUG CONSOLE");
				TextWindow.WriteLine("");
				TextWindow.WriteLine("딜레이 / 갱신 대기 시간");
				TextWindow.WriteLine(_SmallBasicProgram.fps + "/" + _SmallBasicProgram.fpstick);
			}
			// One tick: with fps at 30, this branch runs once per 30 passes.
			if (Primitive.ConvertToBoolean(_SmallBasicProgram.fpstick >= _SmallBasicProgram.fps))
			{
				_SmallBasicProgram.fpstick = 0;
				// With ddy at 2, the screen is redrawn on every second tick, before that tick
				// moves the circles.
				_SmallBasicProgram.deley = _SmallBasicProgram.deley + 1;
				if (Primitive.ConvertToBoolean(_SmallBasicProgram.deley >= _SmallBasicProgram.ddy))
				{
					_SmallBasicProgram.deley = 0;
					// h is the last index, 45 for 46 rows, which is why the loop below tests i <=
					// h.
					_SmallBasicProgram.h = Array.GetItemCount(_SmallBasicProgram.tan) - 1;
					GraphicsWindow.Clear();
					// Text lines are stacked 16 pixels apart, matching the font size set at
					// start-up.
					GraphicsWindow.DrawBoundText(0, 0, GraphicsWindow.Width, "Source by Telrelix");
					GraphicsWindow.DrawBoundText(0, 16, GraphicsWindow.Width, _SmallBasicProgram.seconds + ":" + _SmallBasicProgram.miliseconds);
					GraphicsWindow.DrawBoundText(0, 32, GraphicsWindow.Width, "객체 수 : " + _SmallBasicProgram.h);
					GraphicsWindow.DrawBoundText(0, 48, GraphicsWindow.Width, "속도 배속 : " + _SmallBasicProgram.speed);
					_SmallBasicProgram.i = 0;
					while (true) {
						if (!Primitive.ConvertToBoolean(_SmallBasicProgram.i <= _SmallBasicProgram.h))
						{
							break;
						}
						// Each circle is filled centred on its x and y: the box starts half a
						// diameter up and to the left, so x 427 with diameter 20 gives a left edge
						// of 417.
						GraphicsWindow.BrushColor = Primitive.GetArrayValue(Primitive.GetArrayValue(_SmallBasicProgram.tan, _SmallBasicProgram.i), 4);
						GraphicsWindow.FillEllipse(Primitive.GetArrayValue(Primitive.GetArrayValue(_SmallBasicProgram.tan, _SmallBasicProgram.i), 0) - Primitive.GetArrayValue(Primitive.GetArrayValue(_SmallBasicProgram.tan, _SmallBasicProgram.i), 5) / 2, Primitive.GetArrayValue(Primitive.GetArrayValue(_SmallBasicProgram.tan, _SmallBasicProgram.i), 1) - Primitive.GetArrayValue(Primitive.GetArrayValue(_SmallBasicProgram.tan, _SmallBasicProgram.i), 5) / 2, Primitive.GetArrayValue(Primitive.GetArrayValue(_SmallBasicProgram.tan, _SmallBasicProgram.i), 5), Primitive.GetArrayValue(Primitive.GetArrayValue(_SmallBasicProgram.tan, _SmallBasicProgram.i), 5));
						_SmallBasicProgram.i = _SmallBasicProgram.i + 1;
					}
				}
				// The clock advances one unit per tick and carries at 60 into seconds, shown above
				// as seconds:count.
				_SmallBasicProgram.miliseconds = _SmallBasicProgram.miliseconds + 1;
				if (Primitive.ConvertToBoolean(_SmallBasicProgram.miliseconds >= 60))
				{
					_SmallBasicProgram.seconds = _SmallBasicProgram.seconds + 1;
					_SmallBasicProgram.miliseconds = 0;
				}
				// e runs from 0 to 14, so a pulse fires on every 15th tick.
				if (Primitive.ConvertToBoolean(_SmallBasicProgram.e < 14))
				{
					_SmallBasicProgram.e = _SmallBasicProgram.e + 1;
				}
				else
				{
					// Pulse strength by xr after the increment: 1 gives 2, 2 gives 4, 3 gives 2,
					// and 4 gives 8 and restarts xr at 0, so the pattern 2, 4, 2, 8 repeats every
					// 60 ticks.
					_SmallBasicProgram.e = 0;
					_SmallBasicProgram.xr = _SmallBasicProgram.xr + 1;
					_SmallBasicProgram.speed = 2;
					if (Primitive.ConvertToBoolean(_SmallBasicProgram.xr == 2))
					{
						_SmallBasicProgram.speed = 4;
					}
					if (Primitive.ConvertToBoolean(_SmallBasicProgram.xr >= 4))
					{
						_SmallBasicProgram.xr = 0;
						_SmallBasicProgram.speed = 8;
					}
				}
				// Each tick keeps 14/15 of the speed. This runs after any pulse in the same tick,
				// so a pulse of 8 is already about 7.47 when the circles move, then about 6.97 on
				// the next tick.
				_SmallBasicProgram.speed = _SmallBasicProgram.speed + -_SmallBasicProgram.speed / 15;
				// Recomputed here because h is only set in the draw branch, which runs on every
				// second tick.
				_SmallBasicProgram.h = Array.GetItemCount(_SmallBasicProgram.tan) - 1;
				_SmallBasicProgram.i = 0;
				while (true) {
					if (!Primitive.ConvertToBoolean(_SmallBasicProgram.i <= _SmallBasicProgram.h))
					{
						break;
					}
					// Moves by speed/8 of the velocity: with speed 4 and x velocity 10, x grows by
					// 5. The same step for y follows.
					_SmallBasicProgram.tan = Primitive.SetArrayValue(Primitive.SetArrayValue(Primitive.GetArrayValue(Primitive.GetArrayValue(_SmallBasicProgram.tan, _SmallBasicProgram.i), 0) + Primitive.GetArrayValue(Primitive.GetArrayValue(_SmallBasicProgram.tan, _SmallBasicProgram.i), 2) * (_SmallBasicProgram.speed / 8), Primitive.GetArrayValue(_SmallBasicProgram.tan, _SmallBasicProgram.i), 0), _SmallBasicProgram.tan, _SmallBasicProgram.i);
					_SmallBasicProgram.tan = Primitive.SetArrayValue(Primitive.SetArrayValue(Primitive.GetArrayValue(Primitive.GetArrayValue(_SmallBasicProgram.tan, _SmallBasicProgram.i), 1) + Primitive.GetArrayValue(Primitive.GetArrayValue(_SmallBasicProgram.tan, _SmallBasicProgram.i), 3) * (_SmallBasicProgram.speed / 8), Primitive.GetArrayValue(_SmallBasicProgram.tan, _SmallBasicProgram.i), 1), _SmallBasicProgram.tan, _SmallBasicProgram.i);
					// True once the whole circle is outside the window, meaning its centre lies
					// more than half a diameter past any edge.
					if (Primitive.ConvertToBoolean(Primitive.op_Or(Primitive.op_Or(Primitive.op_Or(Primitive.GetArrayValue(Primitive.GetArrayValue(_SmallBasicProgram.tan, _SmallBasicProgram.i), 0) < -(Primitive.GetArrayValue(Primitive.GetArrayValue(_SmallBasicProgram.tan, _SmallBasicProgram.i), 5) / 2), Primitive.GetArrayValue(Primitive.GetArrayValue(_SmallBasicProgram.tan, _SmallBasicProgram.i), 0) > GraphicsWindow.Width + Primitive.GetArrayValue(Primitive.GetArrayValue(_SmallBasicProgram.tan, _SmallBasicProgram.i), 5) / 2), Primitive.GetArrayValue(Primitive.GetArrayValue(_SmallBasicProgram.tan, _SmallBasicProgram.i), 1) < -(Primitive.GetArrayValue(Primitive.GetArrayValue(_SmallBasicProgram.tan, _SmallBasicProgram.i), 5) / 2)), Primitive.GetArrayValue(Primitive.GetArrayValue(_SmallBasicProgram.tan, _SmallBasicProgram.i), 1) > GraphicsWindow.Height + Primitive.GetArrayValue(Primitive.GetArrayValue(_SmallBasicProgram.tan, _SmallBasicProgram.i), 5) / 2)))
					{
						// Clears the boost flag for this respawn.
						_SmallBasicProgram.a = _SmallBasicProgram.@false;
						// Respawns at the mouse pointer. MouseX and MouseY are screen coordinates,
						// so the window's Left and Top are subtracted.
						_SmallBasicProgram.tan = Primitive.SetArrayValue(Primitive.SetArrayValue(Mouse.MouseX - GraphicsWindow.Left, Primitive.GetArrayValue(_SmallBasicProgram.tan, _SmallBasicProgram.i), 0), _SmallBasicProgram.tan, _SmallBasicProgram.i);
						_SmallBasicProgram.tan = Primitive.SetArrayValue(Primitive.SetArrayValue(Mouse.MouseY - GraphicsWindow.Top, Primitive.GetArrayValue(_SmallBasicProgram.tan, _SmallBasicProgram.i), 1), _SmallBasicProgram.tan, _SmallBasicProgram.i);
						_SmallBasicProgram.tan = Primitive.SetArrayValue(Primitive.SetArrayValue(-_SmallBasicProgram.randomspeed + Math.GetRandomNumber(_SmallBasicProgram.randomspeed * 2), Primitive.GetArrayValue(_SmallBasicProgram.tan, _SmallBasicProgram.i), 2), _SmallBasicProgram.tan, _SmallBasicProgram.i);
						_SmallBasicProgram.tan = Primitive.SetArrayValue(Primitive.SetArrayValue(-_SmallBasicProgram.randomspeed + Math.GetRandomNumber(_SmallBasicProgram.randomspeed * 2), Primitive.GetArrayValue(_SmallBasicProgram.tan, _SmallBasicProgram.i), 3), _SmallBasicProgram.tan, _SmallBasicProgram.i);
						// An x velocity from -4 to 4 is multiplied by 4, so 3 becomes 12 and the
						// respawned circle does not crawl; 0 stays 0.
						if (Primitive.ConvertToBoolean(Primitive.op_And(Primitive.GetArrayValue(Primitive.GetArrayValue(_SmallBasicProgram.tan, _SmallBasicProgram.i), 2) < 5, Primitive.GetArrayValue(Primitive.GetArrayValue(_SmallBasicProgram.tan, _SmallBasicProgram.i), 2) > -5)))
						{
							_SmallBasicProgram.tan = Primitive.SetArrayValue(Primitive.SetArrayValue(Primitive.GetArrayValue(Primitive.GetArrayValue(_SmallBasicProgram.tan, _SmallBasicProgram.i), 2) * 4, Primitive.GetArrayValue(_SmallBasicProgram.tan, _SmallBasicProgram.i), 2), _SmallBasicProgram.tan, _SmallBasicProgram.i);
							_SmallBasicProgram.a = _SmallBasicProgram.@true;
						}
						// Because a is true after an x boost, at most one axis is boosted per
						// respawn.
						if (Primitive.ConvertToBoolean(Primitive.op_And(Primitive.op_And(Primitive.GetArrayValue(Primitive.GetArrayValue(_SmallBasicProgram.tan, _SmallBasicProgram.i), 3) < 5, Primitive.GetArrayValue(Primitive.GetArrayValue(_SmallBasicProgram.tan, _SmallBasicProgram.i), 3) > -5), _SmallBasicProgram.a == _SmallBasicProgram.@false)))
						{
							_SmallBasicProgram.tan = Primitive.SetArrayValue(Primitive.SetArrayValue(Primitive.GetArrayValue(Primitive.GetArrayValue(_SmallBasicProgram.tan, _SmallBasicProgram.i), 3) * 4, Primitive.GetArrayValue(_SmallBasicProgram.tan, _SmallBasicProgram.i), 3), _SmallBasicProgram.tan, _SmallBasicProgram.i);
						}
						// Picks a fresh random colour the same way as at start-up.
						_SmallBasicProgram.r = Math.GetRandomNumber(5);
						if (Primitive.ConvertToBoolean(_SmallBasicProgram.r == 1))
						{
							_SmallBasicProgram.tan = Primitive.SetArrayValue(Primitive.SetArrayValue("#0099FF", Primitive.GetArrayValue(_SmallBasicProgram.tan, _SmallBasicProgram.i), 4), _SmallBasicProgram.tan, _SmallBasicProgram.i);
						}
						if (Primitive.ConvertToBoolean(_SmallBasicProgram.r == 2))
						{
							_SmallBasicProgram.tan = Primitive.SetArrayValue(Primitive.SetArrayValue("#FB642B", Primitive.GetArrayValue(_SmallBasicProgram.tan, _SmallBasicProgram.i), 4), _SmallBasicProgram.tan, _SmallBasicProgram.i);
						}
						if (Primitive.ConvertToBoolean(_SmallBasicProgram.r == 3))
						{
							_SmallBasicProgram.tan = Primitive.SetArrayValue(Primitive.SetArrayValue("#8FEF61", Primitive.GetArrayValue(_SmallBasicProgram.tan, _SmallBasicProgram.i), 4), _SmallBasicProgram.tan, _SmallBasicProgram.i);
						}
						if (Primitive.ConvertToBoolean(_SmallBasicProgram.r == 4))
						{
							_SmallBasicProgram.tan = Primitive.SetArrayValue(Primitive.SetArrayValue("#FFC914", Primitive.GetArrayValue(_SmallBasicProgram.tan, _SmallBasicProgram.i), 4), _SmallBasicProgram.tan, _SmallBasicProgram.i);
						}
						if (Primitive.ConvertToBoolean(_SmallBasicProgram.r == 5))
						{
							_SmallBasicProgram.tan = Primitive.SetArrayValue(Primitive.SetArrayValue("#51CBFF", Primitive.GetArrayValue(_SmallBasicProgram.tan, _SmallBasicProgram.i), 4), _SmallBasicProgram.tan, _SmallBasicProgram.i);
						}
						// Respawn diameter grows with the current speed: speed 1 gives 22.5 and
						// speed 8 gives 110, so circles born during a pulse are larger.
						_SmallBasicProgram.tan = Primitive.SetArrayValue(Primitive.SetArrayValue(10 * (1 + _SmallBasicProgram.speed * 1.25), Primitive.GetArrayValue(_SmallBasicProgram.tan, _SmallBasicProgram.i), 5), _SmallBasicProgram.tan, _SmallBasicProgram.i);
					}
					_SmallBasicProgram.i = _SmallBasicProgram.i + 1;
				}
			}
		}
		TextWindow.PauseIfVisible();
		SmallBasicApplication.EndProgram();
	}
}
