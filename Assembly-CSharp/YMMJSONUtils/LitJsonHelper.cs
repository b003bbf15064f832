/*
 * Float precision choice and JSON value kinds; the latter include Null, which LitJson's JsonType
 * lacks.
 */
using System;
using YMMJSONUtils;
using LitJson;

namespace YMMJSONUtils
{
    public enum FloatSize
    {
        Double,
        Single
    }

    public enum JObjectKind
    {
        Object,
        Array,
        String,
        Number,
        Boolean,
        Null
    }
}
