// Stand-in for Microsoft Small Basic's runtime library (Microsoft.SmallBasic.Library): draws with Windows Forms, not WPF.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Threading;
using System.Windows.Forms;

namespace Microsoft.SmallBasic.Library
{
	/// <summary>
	/// The graphics window: a Windows Forms window on its own thread, opened on first use.
	/// Every member runs on that thread and waits for it; closing the window ends the program.
	/// </summary>
	public static class GraphicsWindow
	{
		private static readonly Lazy<Form> window = new Lazy<Form>(Open);
		private static readonly SolidBrush brush = new SolidBrush(Color.SlateBlue);
		private static Thread thread;
		private static Bitmap canvas;
		private static string fontName = "Tahoma";
		private static float fontSize = 12;
		private static bool fontBold = true;

		/// <summary>
		/// Gets or sets the width of the drawing area in pixels.
		/// </summary>
		public static Primitive Width
		{
			get
			{
				return Run(() => window.Value.ClientSize.Width);
			}
			set
			{
				Run(() => Fit(window.Value, new Size((int)value.Number, canvas.Height)));
			}
		}

		/// <summary>
		/// Gets or sets the height of the drawing area in pixels.
		/// </summary>
		public static Primitive Height
		{
			get
			{
				return Run(() => window.Value.ClientSize.Height);
			}
			set
			{
				Run(() => Fit(window.Value, new Size(canvas.Width, (int)value.Number)));
			}
		}

		/// <summary>
		/// Gets the left edge of the drawing area on the screen.
		/// </summary>
		public static Primitive Left
		{
			get
			{
				// This gives the drawing area's screen x, where Small Basic gives the window's own
				// left edge, border included.
				return Run(() => window.Value.PointToScreen(Point.Empty).X);
			}
		}

		/// <summary>
		/// Gets the top edge of the drawing area on the screen.
		/// </summary>
		public static Primitive Top
		{
			get
			{
				// As with Left, this is the drawing area's top rather than the window's.
				return Run(() => window.Value.PointToScreen(Point.Empty).Y);
			}
		}

		/// <summary>
		/// Sets the font family of the text drawn.
		/// </summary>
		public static Primitive FontName
		{
			set
			{
				Run(() => { fontName = value.ToString(); });
			}
		}

		/// <summary>
		/// Sets the size in pixels of the text drawn.
		/// </summary>
		public static Primitive FontSize
		{
			set
			{
				Run(() => { fontSize = (float)value.Number; });
			}
		}

		/// <summary>
		/// Sets whether the text drawn is bold.
		/// </summary>
		public static Primitive FontBold
		{
			set
			{
				Run(() => { fontBold = Primitive.ConvertToBoolean(value); });
			}
		}

		/// <summary>
		/// Sets the colour (#RRGGBB) that shapes and text are filled with.
		/// </summary>
		public static Primitive BrushColor
		{
			set
			{
				Run(() => { brush.Color = ColorTranslator.FromHtml(value.ToString()); });
			}
		}

		/// <summary>
		/// Clears the drawing area to white.
		/// </summary>
		public static void Clear()
		{
			Draw(graphics => graphics.Clear(Color.White));
		}

		/// <summary>
		/// Draws text at a place, wrapped to a width.
		/// </summary>
		public static void DrawBoundText(Primitive x, Primitive y, Primitive width, Primitive text)
		{
			Draw(graphics =>
			{
				using (var font = new Font(fontName, fontSize, fontBold ? FontStyle.Bold : FontStyle.Regular, GraphicsUnit.Pixel))
				{
					graphics.DrawString(text.ToString(), font, brush, new RectangleF((float)x.Number, (float)y.Number, (float)width.Number, canvas.Height));
				}
			});
		}

		/// <summary>
		/// Fills the ellipse inside a rectangle.
		/// </summary>
		public static void FillEllipse(Primitive x, Primitive y, Primitive width, Primitive height)
		{
			Draw(graphics => graphics.FillEllipse(brush, (float)x.Number, (float)y.Number, (float)width.Number, (float)height.Number));
		}

		/// <summary>
		/// Runs a function on the window's thread and gives its result.
		/// </summary>
		internal static Primitive Run(Func<Primitive> function)
		{
			return (Primitive)window.Value.Invoke(function);
		}

		/// <summary>
		/// Waits until the window, where one was opened, is closed.
		/// </summary>
		internal static void Wait()
		{
			if (window.IsValueCreated)
			{
				thread.Join();
			}
		}

		/// <summary>
		/// Runs an action on the window's thread and waits for it.
		/// </summary>
		private static void Run(Action action)
		{
			window.Value.Invoke(action);
		}

		/// <summary>
		/// Draws on the drawing area and shows it.
		/// </summary>
		private static void Draw(Action<Graphics> action)
		{
			Run(() =>
			{
				using (var graphics = Graphics.FromImage(canvas))
				{
					graphics.SmoothingMode = SmoothingMode.AntiAlias;
					action(graphics);
				}
				window.Value.Invalidate();
			});
		}

		/// <summary>
		/// Sizes a window's drawing area.
		/// </summary>
		private static void Fit(Form form, Size size)
		{
			form.ClientSize = size;
			form.BackgroundImage = canvas = new Bitmap(size.Width, size.Height);
		}

		/// <summary>
		/// Opens the window on a thread of its own.
		/// </summary>
		private static Form Open()
		{
			var form = new Form { Text = "Small Basic", BackColor = Color.White, BackgroundImageLayout = ImageLayout.None, FormBorderStyle = FormBorderStyle.FixedSingle, MaximizeBox = false };
			var loaded = new ManualResetEvent(false);
			form.Load += (sender, e) => loaded.Set();
			form.FormClosed += (sender, e) => Environment.Exit(0);
			thread = new Thread(() => Application.Run(form)) { IsBackground = true };
			thread.Start();
			loaded.WaitOne();
			form.Invoke(new Action(() => Fit(form, form.ClientSize)));
			return form;
		}
	}
}
