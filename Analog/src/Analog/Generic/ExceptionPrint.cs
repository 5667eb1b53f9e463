using System;

namespace Analog.Generic
{
    /// <summary>
    /// Prints a caught exception's message to the console, naming where it was caught.
    /// </summary>
    public static class ExceptionPrint
    {
        public static void PrintError(string className, string methodName, string message, bool isError)
        {
            Console.WriteLine((isError ? "Error" : "Warning") + " in " + className + "." + methodName + ": " + message);
        }
    }
}
