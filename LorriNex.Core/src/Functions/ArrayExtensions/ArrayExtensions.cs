using System;

namespace LorriNex.Core.Functions.ArrayExtensions
{
    /// <summary>
    /// Class responsible for allowing multi-dimensional arrays to be queried easily.
    /// </summary>
    public static class ArrayExtensions
    {
        /// <summary>
        /// Runs an action against each member of a multi-dimensional array.
        /// </summary>
        /// <param name="array">The multi-dimensional array to re-query.</param>
        /// <param name="action">A delegate action, which returns the array as 'a' and the current position as 'i'.</param>
        public static void ForEach(this Array array, Action<Array, int[]> action)
        {
            // An empty array is skipped, because the traverser starts at index zero in every
            // dimension.
            if (array.LongLength == 0) return;
            var walker = new ArrayTraverse(array);
            // The same Position array is passed on every call and changed afterwards, so copy it
            // to keep a position.
            do action(array, walker.Position);
            while (walker.Step());
        }
    }
}
