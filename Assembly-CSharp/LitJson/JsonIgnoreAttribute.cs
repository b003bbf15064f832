/*
 * Declares two attributes. JsonIgnore marks a field or property to skip, by default both when
 * serializing and when deserializing. JsonIgnoreMember lists member names to skip on a class or
 * struct and may be applied more than once.
 */
using System;
using System.Collections.Generic;

namespace LitJson
{
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public class JsonIgnore : Attribute
    {
        public JsonIgnoreWhen Usage { get; private set; }

        public JsonIgnore()
        {
            Usage = JsonIgnoreWhen.Serializing | JsonIgnoreWhen.Deserializing;
        }

        public JsonIgnore(JsonIgnoreWhen usage)
        {
            Usage = usage;
        }
    }

    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct, AllowMultiple = true)]
    public class JsonIgnoreMember : Attribute
    {
        public HashSet<string> Members { get; private set; }

        public JsonIgnoreMember(params string[] members) : this(members as ICollection<string>) { }

        public JsonIgnoreMember(ICollection<string> members)
        {
            // Copying into a HashSet drops duplicate names.
            Members = new HashSet<string>(members);
        }
    }
}
