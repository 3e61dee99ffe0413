// Stands in for the PascalABC.NET runtime's system modules (PABCSystem, PABCExtensions,
// __RedirectIOMode): only the members that src/tree/Program.cs calls, written from those calls.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace PABCSystem
{
    public static class PABCSystem
    {
        public static Dictionary<string, string> __CONFIG__ = new Dictionary<string, string>();

        // Pascal's Round: to the nearest integer, halves away from zero.
        public static int Round(double x)
        {
            return (int)Math.Round(x, MidpointRounding.AwayFromZero);
        }

        public static double Sin(double x)
        {
            return Math.Sin(x);
        }

        public static double Cos(double x)
        {
            return Math.Cos(x);
        }

        // The string-and-value join of the compiled `s + value`.
        public static string __na318c24216defe206feeb73e(string s, int value)
        {
            return s + value.ToString(CultureInfo.InvariantCulture);
        }

        public static string __na318c24216defe206feeb73e(string s, double value)
        {
            return s + value.ToString(CultureInfo.InvariantCulture);
        }

        public static void __InitModule__()
        {
        }

        public static void __FinalizeModule__()
        {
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
    public static class __RedirectIOMode
    {
        public static void __InitModule__()
        {
        }
    }
}
