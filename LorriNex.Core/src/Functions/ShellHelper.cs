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
        /// newline. The command is passed to -c as one argument, unchanged.
        /// </summary>
        public static string Bash(this string cmd)
        {
            using var process = new Process
            {
                StartInfo = new ProcessStartInfo
                {
                    FileName = "/bin/bash",
                    ArgumentList = { "-c", cmd },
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
        /// The cmd.exe counterpart of Bash, run with /c, returning standard output. cmd.exe drops
        /// only the outer quotes and takes the command as written, so its own quotes stay unescaped.
        /// </summary>
        public static string Cmd(this string cmd)
        {
            using var process = new Process
            {
                StartInfo = new ProcessStartInfo
                {
                    FileName = "cmd.exe",
                    Arguments = $"/c \"{cmd}\"",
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
            using var process = new Process
            {
                StartInfo = new ProcessStartInfo
                {
                    FileName = "/bin/bash",
                    ArgumentList = { "-c", cmd },
                    UseShellExecute = true,
                    CreateNoWindow = true,
                }
            };
            process.Start();
        }
        
        public static void CmdNoOutput(this string cmd)
        {
            using var process = new Process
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
            using var process = new Process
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
        /// Passes the text as arguments to dotnet and returns once the process has started. Its
        /// output is not redirected, so it never waits on a full pipe that nothing reads.
        /// </summary>
        public static void Dotnet(this string arguments)
        {
            using var process = new Process
            {
                StartInfo = new ProcessStartInfo
                {
                    FileName = "dotnet",
                    Arguments = arguments,
                    UseShellExecute = false,
                    RedirectStandardOutput = false,
                    RedirectStandardError = false,
                    CreateNoWindow = true,
                }
            };
            process.Start();
        }
    }
}
