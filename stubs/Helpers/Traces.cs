// Stand-in for the maker's trace log (JalveTix.EvolutionLibrary.Traces): every entry goes to
// System.Diagnostics.Trace, where the configured trace listeners read it. Tracing never throws.
using System;

namespace JalveTix.EvolutionLibrary
{
    public static class Traces
    {
        public static void Trace(string message) { Write(message, "Trace"); }

        public static void Trace(Exception ex) { Write(ex?.ToString(), "Trace"); }

        public static void Debug(string message) { Write(message, "Debug"); }

        public static void Error(string message) { Write(message, "Error"); }

        public static void Error(Exception ex) { Write(ex?.ToString(), "Error"); }

        internal static void Write(string message, string category)
        {
            try
            {
                System.Diagnostics.Trace.WriteLine(message, category);
            }
            catch (Exception)
            {
                // A failing trace listener must not break the caller.
            }
        }

        public static class StringZipper
        {
            // The argument is one of the code's hidden strings: it is returned as it is, not decoded.
            public static string Zip(string hidden) { return hidden; }
        }

        public static class Logger
        {
            public static void Trace(string message) { Write(message, "Logger"); }
        }
    }
}
