/*
 * Bit flags: Never is 0, and Serializing and Deserializing combine to 3.
 */
using System;

namespace LitJson
{
    [Flags]
    public enum JsonIgnoreWhen
    {
        Never = 0,
        Serializing = 1,
        Deserializing = 2
    }
}
