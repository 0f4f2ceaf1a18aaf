/*
 * Wraps Splat's locator: Init passes the mutable resolver to a registration callback, and Resolve
 * fetches services from Locator.Current.
 */
using System;
using Splat;

namespace LorriNex.Core.Functions
{
    public static class Bootstrapper
    {
        public static void Init(Action<IMutableDependencyResolver> action)
        {
            action(Locator.CurrentMutable);
        }

        public static T Resolve<T>()
        {
            return Locator.Current.GetService<T>();
        }
    }
}
