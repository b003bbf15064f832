/*
 * JSON value kinds with None first, plus a factory delegate returning IJsonWrapper instances.
 */
using System;

namespace LitJson
{
    public enum JsonType
    {
        None,

        Object,
        Array,
        String,
        Natural,
        Real,
        Boolean
    }

    public delegate IJsonWrapper WrapperFactory();
}
