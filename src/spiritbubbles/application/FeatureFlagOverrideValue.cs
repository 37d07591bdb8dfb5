/*
 * Per-flag override: NoChange (0, the default), ForceEnabled or ForceDisabled.
 */
using System.Runtime.CompilerServices;

namespace alsanor.spiritbubbles.application
{
    public enum FeatureFlagOverrideValue
    {
        NoChange,
        ForceEnabled,
        ForceDisabled
    }
}
