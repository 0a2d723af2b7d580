/*
 * Appends a line of the current local time and the message to log.txt beside the application.
 */
using System;
using System.IO;

namespace Common
{
    public static class Log
    {
        public static void Write(string message)
        {
            File.AppendAllText(Path.Combine(AppContext.BaseDirectory, "log.txt"), string.Format("{0} {1}{2}", DateTime.Now, message, Environment.NewLine));
        }
    }
}
