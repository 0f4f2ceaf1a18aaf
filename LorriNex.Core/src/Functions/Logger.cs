using System;
using System.IO;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;
using LorriNex.Core.Models;

namespace LorriNex.Core.Functions
{
    /// <summary>
    /// Class responsible for all error logging across the application.
    /// </summary>
    public static class Logger
    {
        /// <summary>
        /// Primary logging function. An editable string message, supplied from the calling method, to describe what happened.
        /// </summary>
        /// <param name="message">The initial log message, can be modified before input e.g. to add more details.</param>
        /// <param name="module">The assembly of the module calling the log function (Assembly).</param>
        /// <param name="code">An optional error code (string, in case the caller uses error codes).</param>
        /// <example>await Logger.LogMessage($"Immutability test failed", Assembly.GetExecutingAssembly(), "OP_BUNDLE_NOT_LAST");</example>
        public static async Task LogMessage(string message, Assembly module, string code = "-NOCODE-")
        {
            // Logging must never throw into the caller, so every failure here, including an
            // unwritable config directory, is swallowed.
            try
            {
                // A null assembly sends the entry to generalLog.log; otherwise each assembly gets
                // its own file, e.g. LorriNex.Core.log.
                var logFileName = "generalLog.log";
                if (module is not null)
                    logFileName = $"{module.GetName().Name}.log";

                var targetLog =
                    $"{CommonVars.ConfigDir}/logs/{logFileName}";

                // Creates the logs folder on first use and does nothing when it already exists.
                Directory.CreateDirectory($"{CommonVars.ConfigDir}/logs");

                // One entry holds a UTC round-trip timestamp, the code in parentheses and the
                // message, separated by tabs. The exception overloads add line breaks, so one
                // entry can span several lines.
                var entry =
                    $"{DateTime.UtcNow:O}\t({code})\t{message}\n";

                await File.AppendAllTextAsync(targetLog, entry, Encoding.UTF8);
            }
            catch (Exception)
            {
                // ignored
            }
        }

        /// <summary>
        /// Overload: exception handling.
        /// </summary>
        /// <param name="exception">Exception to be logged.</param>
        /// <param name="module">The assembly of the module calling the log function (Assembly).</param>
        /// <param name="code">An optional error code (string, in case the caller uses error codes).</param>
        public static async Task LogMessage(Exception exception, Assembly module, string code = "-NOCODE-") =>
            await LogMessage($"{exception.Message}\nStack Trace:\n{exception.StackTrace}", module, code);

        /// <summary>
        /// Overload: exception handling with custom message.
        /// </summary>
        /// <param name="message">The initial log message, can be modified before input e.g. to add more details.</param>
        /// <param name="exception">Exception to be logged.</param> 
        /// <param name="module">The assembly of the module calling the log function (Assembly).</param>
        /// <param name="code">An optional error code (string, in case the caller uses error codes).</param>
        public static async Task LogMessage(string message, Exception exception, Assembly module,
            string code = "-NOCODE-") =>
            await LogMessage($"{message}\n{exception.Message}\nStack Trace:\n{exception.StackTrace}", module, code);
    }
}
