/*
 * Flag values for when a member is skipped; Serializing | Deserializing (3) means both directions.
 */
using System;
namespace Alsanor.LitJSON
{
    [Flags]
    public enum JsonIgnoreWhen
    {
        Never = 0,
        Serializing = 1,
        Deserializing = 2,
    }
}
