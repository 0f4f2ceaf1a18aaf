using System.Diagnostics;

namespace LorriNex.Core.Functions
{
    /// <summary>
    /// Class responsible for managing shell commands/passthrough.
    /// </summary>
    public static class ShellHelper
    {
        /// <summary>
        /// Runs the command through bash -c and returns its standard output, including any trailing
        /// newline. Double quotes are escaped so the command stays inside the quoted -c argument.
        /// </summary>
        public static string Bash(this string cmd)
        {
            var escapedArgs = cmd.Replace("\"", "\\\"");

            var process = new Process
            {
                StartInfo = new ProcessStartInfo
                {
                    FileName = "/bin/bash",
                    Arguments = $"-c \"{escapedArgs}\"",
                    RedirectStandardOutput = true,
                    UseShellExecute = false,
                    CreateNoWindow = true
                }
            };
            process.Start();
            // Output is read before waiting, because waiting first can block forever once the
            // output pipe fills.
            var result = process.StandardOutput.ReadToEnd();
            process.WaitForExit();
            return result;
        }

        /// <summary>
        /// The cmd.exe counterpart of Bash, run with /c, returning standard output.
        /// </summary>
        public static string Cmd(this string cmd)
        {
            var escapedArgs = cmd.Replace("\"", "\\\"");

            var process = new Process
            {
                StartInfo = new ProcessStartInfo
                {
                    FileName = "cmd.exe",
                    Arguments = $"/c \"{escapedArgs}\"",
                    RedirectStandardOutput = true,
                    UseShellExecute = false,
                    CreateNoWindow = true
                }
            };
            process.Start();
            var result = process.StandardOutput.ReadToEnd();
            process.WaitForExit();
            return result;
        }

        /// <summary>
        /// Starts the command and returns at once, without waiting or reading output.
        /// </summary>
        public static void BashNoOutput(this string cmd)
        {
            var escapedArgs = cmd.Replace("\"", "\\\"");

            var process = new Process
            {
                StartInfo = new ProcessStartInfo
                {
                    FileName = "/bin/bash",
                    Arguments = $"-c \"{escapedArgs}\"",
                    UseShellExecute = true,
                    CreateNoWindow = true,
                }
            };
            process.Start();
        }
        
        public static void CmdNoOutput(this string cmd)
        {
            cmd.Replace("\\", "\\\\").Replace("\"", "\\\"");

            var process = new Process
            {
                StartInfo = new ProcessStartInfo
                {
                    FileName = "cmd.exe",
                    Arguments = $"/c \"{cmd}\"",
                    UseShellExecute = true,
                    CreateNoWindow = true,
                }
            };
            process.Start();
        }
        
        /// <summary>
        /// Opens a file or program through the shell and returns without waiting.
        /// </summary>
        public static void LaunchNoOutput(this string exec)
        {
            var process = new Process
            {
                StartInfo = new ProcessStartInfo
                {
                    FileName = exec,
                    UseShellExecute = true,
                    CreateNoWindow = true,
                }
            };
            process.Start();
        }

        /// <summary>
        /// Passes the text as arguments to dotnet and returns once the process has started.
        /// </summary>
        public static void Dotnet(this string exec)
        {
            var process = new Process
            {
                StartInfo = new ProcessStartInfo
                {
                    FileName = "dotnet",
                    Arguments = exec,
                    UseShellExecute = false,
                    RedirectStandardOutput = true,
                    RedirectStandardError = true,
                    CreateNoWindow = true,
                }
            };
            process.Start();
        }
    }
}
