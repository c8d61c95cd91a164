/*
 * Checks the filtered pictures that main.Program produces. The first test writes a 4×1 PNG into a
 * fresh temp folder and runs the built Program.exe in that folder with the picture's relative path
 * on standard input. It then expects three result pictures in which each pixel is kept only where
 * the named channel is its single largest, and is otherwise the gray of its rounded channel mean.
 * The second test calls the three filters directly on colours whose two largest channels tie.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using Xunit;

public class ProgramTests
{
    [Fact]
    public void WritesTheThreeFilteredPicturesIntoTheEnteredNamesFolder()
    {
        Color[] pixels = { Color.FromArgb(200, 50, 40), Color.FromArgb(30, 220, 10), Color.FromArgb(0, 0, 255), Color.FromArgb(200, 200, 10) };
        // Rounded channel means of the pixels above, e.g. (200 + 50 + 40) / 3 = 96.67 gives 97,
        // and (0 + 0 + 255) / 3 gives 85.
        int[] means = { 97, 87, 85, 137 };
        var dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        Directory.CreateDirectory(Path.Combine(dir, "pics"));
        using (var input = new Bitmap(4, 1))
        {
            for (int x = 0; x < 4; x++)
                input.SetPixel(x, 0, pixels[x]);
            input.Save(Path.Combine(dir, "pics", "in.png"), ImageFormat.Png);
        }
        var start = new ProcessStartInfo(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Program.exe"))
        {
            WorkingDirectory = dir, UseShellExecute = false, RedirectStandardInput = true
        };
        using (var program = Process.Start(start))
        {
            // Output files are expected beside the input, named result_ plus the channel letter
            // plus the input's file name.
            program.StandardInput.WriteLine("pics/in.png");
            Assert.True(program.WaitForExit(60000));
            Assert.Equal(0, program.ExitCode);
        }
        string[] channels = { "r", "g", "b" };
        for (int c = 0; c < 3; c++)
            using (var result = new Bitmap(Path.Combine(dir, "pics", "result_" + channels[c] + "_in.png")))
                for (int x = 0; x < 4; x++)
                    Assert.Equal((x == c ? pixels[x] : Color.FromArgb(means[x], means[x], means[x])).ToArgb(), result.GetPixel(x, 0).ToArgb());
        Directory.Delete(dir, true);
    }

    [Fact]
    public void ATieForTheLargestChannelTurnsGray()
    {
        var gray = Color.FromArgb(137, 137, 137).ToArgb();
        Color rg = Color.FromArgb(200, 200, 10), rb = Color.FromArgb(200, 10, 200), gb = Color.FromArgb(10, 200, 200);
        Assert.Equal(gray, main.Program.filter_r(rg).ToArgb());
        Assert.Equal(gray, main.Program.filter_r(rb).ToArgb());
        Assert.Equal(gray, main.Program.filter_g(rg).ToArgb());
        Assert.Equal(gray, main.Program.filter_g(gb).ToArgb());
        Assert.Equal(gray, main.Program.filter_b(rb).ToArgb());
        Assert.Equal(gray, main.Program.filter_b(gb).ToArgb());
    }
}
