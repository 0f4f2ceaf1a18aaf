/*
 * Holds an index tuple for a multi-dimensional array and advances it like an odometer, with
 * dimension 0 changing fastest. ArrayExtensions.ForEach passes the same Position array to its
 * action, then calls Step, and stops when Step returns false. Position is changed in place, so an
 * action that keeps the array must copy it.
 */
using System;

namespace LorriNex.Core.Functions.ArrayExtensions
{
    /// <summary>
    /// Class responsible for allowing array traversal (for array extensions).
    /// </summary>
    internal class ArrayTraverse
    {
        public readonly int[] Position;
        private readonly int[] _maxLengths;

        public ArrayTraverse(Array array)
        {
            _maxLengths = new int[array.Rank];
            for (var i = 0; i < array.Rank; ++i)
            {
                // Highest valid index for each dimension.
                _maxLengths[i] = array.GetLength(i) - 1;
            }
            Position = new int[array.Rank];
        }

        public bool Step()
        {
            for (var i = 0; i < Position.Length; ++i)
            {
                // Example for a 2x3 array: [0,0], [1,0], [0,1], [1,1], [0,2], [1,2], then false.
                if (Position[i] >= _maxLengths[i]) continue;
                Position[i]++;
                // Lower dimensions wrap back to zero when a higher one advances.
                for (var j = 0; j < i; j++)
                {
                    Position[j] = 0;
                }
                return true;
            }
            return false;
        }
    }
}
