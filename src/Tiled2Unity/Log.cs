/*
 * Writes messages to standard output through Console.WriteLine while Enabled is true; the format
 * overload applies string.Format first.
 */
using System;

namespace Tiled2Unity
{
    public static class Log
    {
        private static readonly bool Enabled = true;
        public static void Report(string msg)
        {
            if (Enabled)
            {
                Console.WriteLine(msg);
            }
        }
        public static void Report(string fmt, params object[] args)
        {
            string msg = string.Format(fmt, args);
            Report(msg);
        }
    }
}
