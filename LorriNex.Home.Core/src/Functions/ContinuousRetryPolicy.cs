/*
 * Supplies SignalR reconnect delays that step from immediate up to 30 seconds and never return
 * null, so the client keeps trying to reconnect indefinitely.
 */
namespace LorriNex.Home.Core.Functions
{

    using System;
    using Microsoft.AspNetCore.SignalR.Client;

    public class ContinuousRetryPolicy : IRetryPolicy
    {
        private readonly TimeSpan?[] _retryDelays = new TimeSpan?[]
        {
            TimeSpan.Zero, 
            TimeSpan.FromSeconds(2),
            TimeSpan.FromSeconds(10),
            TimeSpan.FromSeconds(30)
        };

        public TimeSpan? NextRetryDelay(RetryContext retryContext)
        {
            // Counts past index 3 fall back to 30 seconds; for example, the fifth retry (count 4)
            // waits 30 seconds.
            if (retryContext.PreviousRetryCount > _retryDelays.Length - 1)
            {
                return TimeSpan.FromSeconds(30);
            }
            else
            {
                return _retryDelays[retryContext.PreviousRetryCount];
            }
        }
    }

}
