using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace LorriNex.Core.Functions
{
    /// <summary>
    /// Class responsible for providing a custom method of comparing dynamic object references.
    /// Required as sometimes dynamic objects may be erroneously considered equal via non-reference equality comparison.
    /// </summary>
    public class ReferenceEqualityComparer : EqualityComparer<object>
    {
        public override bool Equals(object x, object y) => ReferenceEquals(x, y);

        /// <summary>
        /// Reference-equal objects share one hash, so this stays consistent with Equals. Null
        /// hashes to 0.
        /// </summary>
        public override int GetHashCode(object obj) => RuntimeHelpers.GetHashCode(obj);
    }
}
