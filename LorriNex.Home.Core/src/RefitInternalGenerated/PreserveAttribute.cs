/*
 * Declares an internal, sealed marker attribute with no behaviour of its own; code that reads
 * attributes by name can find it, and its two flags are set as named arguments.
 */
using System;
using System.Diagnostics.CodeAnalysis;

#pragma warning disable
namespace LorriNex.Home.Core.RefitInternalGenerated
{
    [ExcludeFromCodeCoverage]
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Enum | AttributeTargets.Constructor | AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Event | AttributeTargets.Interface | AttributeTargets.Delegate)]
    sealed class PreserveAttribute : Attribute
    {
        /// <summary>
        /// Both flags are plain public fields, so they default to false unless named in the
        /// attribute usage.
        /// </summary>
        public bool AllMembers;
        public bool Conditional;
    }
}
#pragma warning restore
