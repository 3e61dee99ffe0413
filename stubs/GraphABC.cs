// Stands in for the PascalABC.NET runtime's GraphABC module, written from the calls in
// src/tree/Program.cs: a Windows Forms window, on a thread of its own, showing a picture that
// the calls draw on.
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.Threading;
using System.Windows.Forms;

namespace GraphABC
{
    /// <summary>
    /// Draws on a bitmap held by a window that runs its own message loop on a background STA
    /// thread. __InitModule__ must run first, since every other call uses the form it creates, and
    /// it returns only once that form has loaded. Drawing calls change the bitmap while holding a
    /// lock on the form, then repaint unless LockDrawing was called. After LockDrawing, the window
    /// shows the copy taken by the last Redraw. Key presses reach OnKeyDown as the int of the
    /// form's KeyCode.
    /// </summary>
    public delegate void __nc610fd5a715700d969ee2478(int key);

    public class DrawingTool
    {
        public double Width = 1;
        public Color Color = Color.Black;
    }

    public class GraphWindow
    {
        public int Width
        {
            get { return GraphABC.picture.Width; }
        }

        public int Height
        {
            get { return GraphABC.picture.Height; }
        }

        public void Maximize()
        {
            GraphABC.resized.Reset();
            GraphABC.form.Invoke(new Action(() =>
            {
                // The bounds come first for a desktop with no window manager to maximize it.
                GraphABC.form.Bounds = Screen.FromControl(GraphABC.form).WorkingArea;
                GraphABC.form.WindowState = FormWindowState.Maximized;
            }));
            // Where the window system resizes the window later, the picture is fitted then.
            GraphABC.resized.WaitOne(1000);
        }

        public void Save(string name)
        {
            lock (GraphABC.form)
            {
                GraphABC.picture.Save(name, ImageFormat.Png);
            }
        }
    }

    public static class GraphABC
    {
        public static __nc610fd5a715700d969ee2478 OnKeyDown;
        internal static Form form;
        // What is drawn on, and what the window shows while drawing is locked.
        internal static Bitmap picture;
        static Bitmap shown;
        internal static AutoResetEvent resized = new AutoResetEvent(false);
        static bool locked;
        static DrawingTool pen = new DrawingTool(), brush = new DrawingTool { Color = Color.White }, font = new DrawingTool();
        static GraphWindow window = new GraphWindow();
        static Font textFont = new Font(FontFamily.GenericSansSerif, 8);

        public static void __InitModule__()
        {
            ManualResetEvent ready = new ManualResetEvent(false);
            Thread thread = new Thread(() =>
            {
                form = new Form { Text = "GraphABC" };
                Fit();
                form.Resize += (s, e) => Fit();
                form.Paint += (s, e) =>
                {
                    lock (form)
                    {
                        e.Graphics.DrawImageUnscaled(locked ? shown : picture, 0, 0);
                    }
                };
                form.KeyDown += (s, e) =>
                {
                    if (OnKeyDown != null)
                        OnKeyDown((int)e.KeyCode);
                };
                form.Load += (s, e) => ready.Set();
                Application.Run(form);
                // Closing the window ends the program.
                Environment.Exit(0);
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.IsBackground = true;
            thread.Start();
            ready.WaitOne();
        }

        // Gives the picture the size of the window's drawing area, keeping what was drawn.
        static void Fit()
        {
            lock (form)
            {
                Bitmap fitted = new Bitmap(Math.Max(form.ClientSize.Width, 1), Math.Max(form.ClientSize.Height, 1));
                using (Graphics g = Graphics.FromImage(fitted))
                {
                    g.Clear(Color.White);
                    if (picture != null)
                        g.DrawImageUnscaled(picture, 0, 0);
                }
                picture?.Dispose();
                picture = fitted;
            }
            form.Invalidate();
            resized.Set();
        }

        static void Draw(Action<Graphics> draw)
        {
            lock (form)
            {
                using (Graphics g = Graphics.FromImage(picture))
                    draw(g);
            }
            if (!locked)
                form.Invalidate();
        }

        public static DrawingTool Pen()
        {
            return pen;
        }

        public static DrawingTool Brush()
        {
            return brush;
        }

        public static DrawingTool Font()
        {
            return font;
        }

        public static GraphWindow Window()
        {
            return window;
        }

        public static Color RGB(byte r, byte g, byte b)
        {
            return Color.FromArgb(r, g, b);
        }

        public static void Line(int x1, int y1, int x2, int y2)
        {
            Draw(g =>
            {
                using (Pen p = new Pen(pen.Color, (float)pen.Width))
                    g.DrawLine(p, x1, y1, x2, y2);
            });
        }

        public static void TextOut(int x, int y, string s)
        {
            Draw(g =>
            {
                using (SolidBrush back = new SolidBrush(brush.Color), fore = new SolidBrush(font.Color))
                {
                    g.FillRectangle(back, new RectangleF(new PointF(x, y), g.MeasureString(s, textFont)));
                    g.DrawString(s, textFont, fore, x, y);
                }
            });
        }

        public static void TextOut(int x, int y, int value)
        {
            TextOut(x, y, value.ToString(CultureInfo.InvariantCulture));
        }

        public static void TextOut(int x, int y, double value)
        {
            TextOut(x, y, value.ToString(CultureInfo.InvariantCulture));
        }

        public static void ClearWindow(Color color)
        {
            Draw(g => g.Clear(color));
        }

        // From now on nothing shows until Redraw.
        public static void LockDrawing()
        {
            Redraw();
            locked = true;
        }

        public static void Redraw()
        {
            lock (form)
            {
                shown?.Dispose();
                shown = new Bitmap(picture);
            }
            form.Invalidate();
        }
    }
}
