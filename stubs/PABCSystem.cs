// Stand-in for the PascalABC.NET runtime units PABCSystem, PABCExtensions and __RedirectIOMode:
// only the members that src/main.cs calls, on the .NET Framework's own classes.
using System;
using System.Collections.Generic;
using System.Threading;

namespace PABCSystem
{
    public static class PABCSystem
    {
        public static Dictionary<string, string> __CONFIG__ = new Dictionary<string, string>();

        public static void __InitModule__()
        {
        }

        public static void __FinalizeModule__()
        {
            Console.Out.Flush();
        }

        public static int Round(double x)
        {
            return (int)Math.Round(x, MidpointRounding.AwayFromZero);
        }

        // Set once Read has taken the rest of a line: its end is left for Readln to skip.
        static bool lineEndLeft;

        // Takes the whole line at once, as Mono's console can't peek at a line end and read on.
        public static void Read(ref string s)
        {
            s = lineEndLeft ? "" : Console.In.ReadLine() ?? "";
            lineEndLeft = true;
        }

        public static void Readln()
        {
            if (!lineEndLeft)
                Console.In.ReadLine();
            lineEndLeft = false;
        }

        public static void Sleep(int ms)
        {
            Thread.Sleep(ms);
        }

        public static void Halt()
        {
            Environment.Exit(0);
        }
    }
}

namespace PABCExtensions
{
    public static class PABCExtensions
    {
        public static void __InitModule__()
        {
        }
    }
}

namespace __RedirectIOMode
{
    // Outside the IDE there is no output to redirect.
    public static class __RedirectIOMode
    {
        public static void __InitModule__()
        {
        }
    }
}
