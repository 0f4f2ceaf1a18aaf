/*
 * Small helpers that read a stream to its end into a byte array, write a byte array to a file, and
 * race a task against a timeout.
 */
using System;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using System.Threading.Tasks;

namespace LorriNex.Core.Functions
{
    public static class GeneralExtensions
    {
        public static byte[] ReadAsBytes(this Stream input)
        {
            var buffer = new byte[16 * 1024];
            using var ms = new MemoryStream();
            int read;
            // Copies in 16 KB chunks until Read returns 0, starting from the stream's current
            // position without rewinding it.
            while ((read = input.Read(buffer, 0, buffer.Length)) > 0)
            {
                ms.Write(buffer, 0, read);
            }

            return ms.ToArray();
        }

        public static void SaveAs(this byte[] input, string path)
        {
            File.WriteAllBytes(path, input);
        }
        
        public static async Task<TResult> TimeoutAfter<TResult>(this Task<TResult> task, TimeSpan timeout) {
            using var timeoutCancellationTokenSource = new System.Threading.CancellationTokenSource();

            // The delay is cancelled once the task wins, so its timer is released.
            var completedTask = await Task.WhenAny(task, Task.Delay(timeout, timeoutCancellationTokenSource.Token));
            if (completedTask == task) {
                timeoutCancellationTokenSource.Cancel();
                return await task;  // Very important in order to propagate exceptions
            } else {
                // Only the wait is abandoned, and the original task keeps running.
                throw new TimeoutException("The operation has timed out.");
            }
        }
    }
}
