// Stand-in for the PascalABC.NET unit GraphABC: a graphics window on Windows Forms and
// System.Drawing, with only the members that src/main.cs calls.
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Threading;
using System.Windows.Forms;

namespace GraphABC
{
    public static class GraphABC
    {
        static Form form;
        static Bitmap canvas;
        static GraphABCWindow window = new GraphABCWindow();

        // Opens the window on a UI thread of its own and returns once it is shown.
        public static void __InitModule__()
        {
            var shown = new ManualResetEvent(false);
            var ui = new Thread(() =>
            {
                canvas = new Bitmap(640, 480);
                using (var g = Graphics.FromImage(canvas))
                    g.Clear(Color.White);
                form = new Form { BackColor = Color.White, ClientSize = canvas.Size };
                form.Paint += (s, e) => e.Graphics.DrawImage(canvas, 0, 0);
                form.Shown += (s, e) => shown.Set();
                form.FormClosed += (s, e) => Environment.Exit(0);
                Application.Run(form);
            });
            ui.IsBackground = true;
            ui.SetApartmentState(ApartmentState.STA);
            ui.Start();
            shown.WaitOne();
        }

        internal static void Invoke(Action<Form> action)
        {
            form.Invoke(action, form);
        }

        static void Draw(Action<Graphics> action)
        {
            Invoke(f =>
            {
                using (var g = Graphics.FromImage(canvas))
                    action(g);
                f.Invalidate();
            });
        }

        public static GraphABCWindow Window()
        {
            return window;
        }

        public static void TextOut(int x, int y, string text)
        {
            Draw(g => g.DrawString(text, form.Font, Brushes.Black, x, y));
        }

        public static void ClearWindow()
        {
            Draw(g => g.Clear(Color.White));
        }

        public static Color RGB(int r, int g, int b)
        {
            return Color.FromArgb(r, g, b);
        }

        public static int GetRed(Color c)
        {
            return c.R;
        }

        public static int GetGreen(Color c)
        {
            return c.G;
        }

        public static int GetBlue(Color c)
        {
            return c.B;
        }
    }

    public class GraphABCWindow
    {
        public bool IsFixedSize
        {
            set
            {
                GraphABC.Invoke(f =>
                {
                    f.FormBorderStyle = value ? FormBorderStyle.FixedSingle : FormBorderStyle.Sizable;
                    f.MaximizeBox = !value;
                });
            }
        }

        public int Width
        {
            set { GraphABC.Invoke(f => f.ClientSize = new Size(value, f.ClientSize.Height)); }
        }

        public int Height
        {
            set { GraphABC.Invoke(f => f.ClientSize = new Size(f.ClientSize.Width, value)); }
        }
    }

    public class Picture
    {
        Bitmap bitmap;
        ImageFormat format;

        // The pixels are copied into a 32-bit bitmap, so that PutPixel works on indexed images too;
        // Save writes them in the format the file was loaded in.
        public Picture(string fileName)
        {
            using (var image = Image.FromFile(fileName))
            {
                bitmap = new Bitmap(image);
                format = image.RawFormat;
            }
        }

        public int Width
        {
            get { return bitmap.Width; }
        }

        public int Height
        {
            get { return bitmap.Height; }
        }

        public Color GetPixel(int x, int y)
        {
            return bitmap.GetPixel(x, y);
        }

        public void PutPixel(int x, int y, Color c)
        {
            bitmap.SetPixel(x, y, c);
        }

        public void Save(string fileName)
        {
            bitmap.Save(fileName, format);
        }
    }
}
