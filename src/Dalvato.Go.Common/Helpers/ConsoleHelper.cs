/*
 * Writes one console line, optionally in a given foreground color, then restores the color that
 * was set before the call.
 */
using System;

namespace Dalvato.Go.Common.Helpers
{
    public static class ConsoleHelper
    {
        public static void WriteLine(string text, ConsoleColor? color = null)
        {
            ConsoleColor original = Console.ForegroundColor;
            if (color != null)
                Console.ForegroundColor = color.Value;
            Console.WriteLine(text);
            Console.ForegroundColor = original;
        }
    }
}
