/*
 * Orders version strings of four dot-separated numbers, after stripping illegal path characters,
 * comparing the parts numerically from first to last.
 */
using System;
using System.Collections.Generic;

namespace LorriNex.Core.Functions
{
    /// <summary>
    /// Class responsible for comparing LorriNex version strings.
    /// </summary>
    public class LorriNexVersionComparer : Comparer<string>
    {
        public override int Compare(string x, string y)
        {
            var xParts = x?.StripIllegalChars().Split(".");
            var yParts = y?.StripIllegalChars().Split(".");

            if ((xParts?.Length != 4) || (yParts?.Length != 4))
                return 0;

            // int.Parse throws a FormatException for a non-numeric part such as the x in
            // "1.2.x.4".
            var xIntParts = Array.ConvertAll(xParts, int.Parse);
            var yIntParts = Array.ConvertAll(yParts, int.Parse);

            if (xIntParts[0] != yIntParts[0])
                return xIntParts[0].CompareTo(yIntParts[0]);
            
            if (xIntParts[1] != yIntParts[1])
                return xIntParts[1].CompareTo(yIntParts[1]);
            
            if (xIntParts[2] != yIntParts[2])
                return xIntParts[2].CompareTo(yIntParts[2]);

            return xIntParts[3].CompareTo(yIntParts[3]);
        }
    }
}
