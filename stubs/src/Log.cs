/*
 * Replacement for Zenvodor.Utilities.Log, which can't be had: writes warnings to standard error.
 */
using System;

namespace Zenvodor.Utilities
{
    public static class Log
    {
        public static void Warning(string format, params object[] args)
        {
            Console.Error.WriteLine("Warning: " + format, args);
        }
    }
}
