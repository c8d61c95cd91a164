/*
 * Loads one image three times from a file name typed into a small graphics window, then builds
 * three versions of it: pixels where the chosen channel (red, green or blue) is strictly the
 * largest keep their colour, and all other pixels turn grey. Main first starts the runtime
 * modules, clears the name, and then runs ProcessPictures. ProcessPictures filters each copy in
 * place, prints progress lines lower down the window, saves the results and stops the program.
 */
using System;
using GraphABC;
using PABCSystem;
using static GraphABC.GraphABC;


namespace main
{
    
    /// <summary>
    /// The count of 4 matches the four module initializers called in InitializeModules.
    /// </summary>
    [ModuleReferenceAttribute(count = 4, NamespaceList = "\u0010__RedirectIOMode\u0008GraphABC\nPABCSystem\u000EPABCExtensions")]
    public class Program
    {
        /// <summary>
        /// Each copy of the loaded file gets its own field, so each filter reads pixels that the
        /// other filters have not changed.
        /// </summary>
        public static Picture pic_r;
        public static Picture pic_g;
        public static Picture pic_b;
        public static string FileName;
        
        public static void Main()
        {
            InitializeModules();
            ResetFileName();
            ProcessPictures();
            PABCSystem.PABCSystem.__FinalizeModule__();
        }
        
        public static System.Drawing.Color filter_r(System.Drawing.Color c)
        {
            int r;
            int g;
            int b;
            int avg;
            r = GetRed(c);
            g = GetGreen(c);
            b = GetBlue(c);
            // The comparison is strict, so ties turn grey: r=200, g=200, b=10 gives Round(410/3.0)
            // = 137 for all three channels.
            if ((r > g) & (r > b)) 
            {
                return c;
            }
            else
            {
                // Dividing by 3.0 keeps the fraction before rounding; r=10, g=20, b=30 gives 20.0,
                // and the mean of 0..255 values stays in 0..255, a valid channel for RGB.
                avg = PABCSystem.PABCSystem.Round(((r + g) + b) / 3.0);
                return RGB(avg, avg, avg);
            }
        }
        
        public static System.Drawing.Color filter_g(System.Drawing.Color c)
        {
            int r;
            int g;
            int b;
            int avg;
            r = GetRed(c);
            g = GetGreen(c);
            b = GetBlue(c);
            // The same rule as filter_r, with green as the channel that must strictly exceed the
            // other two.
            if ((g > r) & (g > b)) 
            {
                return c;
            }
            else
            {
                avg = PABCSystem.PABCSystem.Round(((r + g) + b) / 3.0);
                return RGB(avg, avg, avg);
            }
        }
        
        public static System.Drawing.Color filter_b(System.Drawing.Color c)
        {
            int r;
            int g;
            int b;
            int avg;
            r = GetRed(c);
            g = GetGreen(c);
            b = GetBlue(c);
            // Blue must strictly exceed both green and red to keep the original colour.
            if ((b > g) & (b > r)) 
            {
                return c;
            }
            else
            {
                avg = PABCSystem.PABCSystem.Round(((r + g) + b) / 3.0);
                return RGB(avg, avg, avg);
            }
        }
        
        public static void ProcessPictures()
        {
            int i;
            int j;
            int k;
            int l;
            int m;
            int n;
            // The window is made one text line high for the prompt and is resized after reading.
            Window().IsFixedSize = true;
            Window().Height = 15;
            Window().Width = 250;
            TextOut(0, 0, "Enter file name: ");
            PABCSystem.PABCSystem.Read(ref FileName);
            // Readln consumes the rest of the input line after Read has filled FileName.
            PABCSystem.PABCSystem.Readln();
            pic_r = new Picture(FileName);
            pic_g = new Picture(FileName);
            pic_b = new Picture(FileName);
            ClearWindow();
            Window().Height = 120;
            Window().Width = 180;
            TextOut(0, 0, "Start working with RED...");
            // x runs from 0 to Width-1 and y from 0 to Height-1; each pixel is read, filtered and
            // written back to the same picture.
            for (i = 0; i <= pic_r.Width - 1; i++)
            {
                for (j = 0; j <= pic_r.Height - 1; j++)
                {
                    pic_r.PutPixel(i, j, filter_r(pic_r.GetPixel(i, j)));
                }
            }
            TextOut(0, 15, "Done!");
            TextOut(0, 30, "Start working with GREEN...");
            for (k = 0; k <= pic_g.Width - 1; k++)
            {
                for (l = 0; l <= pic_g.Height - 1; l++)
                {
                    pic_g.PutPixel(k, l, filter_g(pic_g.GetPixel(k, l)));
                }
            }
            TextOut(0, 45, "Done!");
            TextOut(0, 60, "Start working with BLUE...");
            for (m = 0; m <= pic_b.Width - 1; m++)
            {
                for (n = 0; n <= pic_b.Height - 1; n++)
                {
                    pic_b.PutPixel(m, n, filter_b(pic_b.GetPixel(m, n)));
                }
            }
            TextOut(0, 75, "Done!");
            TextOut(0, 90, "Saving results...");
            // Each result goes into the entered name's folder, with the prefix in front of the file's name.
            pic_r.Save(System.IO.Path.Combine(System.IO.Path.GetDirectoryName(FileName), "result_r_" + System.IO.Path.GetFileName(FileName)));
            // For a bare name such as "photo.png", GetDirectoryName returns an empty string and
            // Combine gives "result_g_photo.png", a path relative to the current directory.
            pic_g.Save(System.IO.Path.Combine(System.IO.Path.GetDirectoryName(FileName), "result_g_" + System.IO.Path.GetFileName(FileName)));
            pic_b.Save(System.IO.Path.Combine(System.IO.Path.GetDirectoryName(FileName), "result_b_" + System.IO.Path.GetFileName(FileName)));
            TextOut(0, 105, "Give me a YEAH!");
            // The pause keeps the messages on screen for 3.5 seconds before Halt ends the program.
            PABCSystem.PABCSystem.Sleep(3500);
            PABCSystem.PABCSystem.Halt();
        }
        /// <summary>
        /// Set on the first call, so later calls to InitializeModules add no config entries and
        /// start no modules again.
        /// </summary>
        public static bool isInitialized;
        
        public static void InitializeModules()
        {
            if (!isInitialized)
            {
                isInitialized = true;
                // The locale settings are added before any module is initialized.
                PABCSystem.PABCSystem.__CONFIG__.Add("locale", @"ru");
                PABCSystem.PABCSystem.__CONFIG__.Add("full_locale", @"ru-RU");
                __RedirectIOMode.__RedirectIOMode.__InitModule__();
                GraphABC.GraphABC.__InitModule__();
                PABCSystem.PABCSystem.__InitModule__();
                PABCExtensions.PABCExtensions.__InitModule__();
            }
        }
        
        public static void ResetFileName()
        {
            // FileName is cleared before ProcessPictures reads into it.
            FileName = "";
        }
    }
}
/// <summary>
/// Program sets these two fields through named arguments.
/// </summary>
public class ModuleReferenceAttribute : System.Attribute
{
    public string NamespaceList;
    public int count;
}
