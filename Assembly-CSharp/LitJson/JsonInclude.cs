/*
 * Declares a parameterless attribute that marks a field or property for inclusion.
 */
using System;

namespace LitJson
{
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public class JsonInclude : Attribute
    {
        public JsonInclude()
        {
        }
    }
}
