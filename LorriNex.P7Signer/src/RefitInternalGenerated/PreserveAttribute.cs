/*
 * Declares a sealed marker attribute, excluded from code coverage, that can be placed on types and
 * most member kinds and only stores two boolean flags.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace LorriNex.P7Signer.RefitInternalGenerated
{
    [ExcludeFromCodeCoverage]
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Enum |
                    AttributeTargets.Constructor | AttributeTargets.Method | AttributeTargets.Property |
                    AttributeTargets.Field | AttributeTargets.Event | AttributeTargets.Interface |
                    AttributeTargets.Delegate)]
    sealed class PreserveAttribute : Attribute
    {
        /// <summary>
        /// Both flags are public fields set by named arguments where the attribute is applied;
        /// nothing here reads them.
        /// </summary>
        public bool AllMembers;
        public bool Conditional;
    }
}
