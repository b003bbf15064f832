using System;

namespace LitJson
{
    /// <summary>
    /// Holds an alternate JSON name for a field or property. The private setters fix both values at
    /// construction.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public class JsonAlias : Attribute
    {
        public string Alias { get; private set; }

        public bool AcceptOriginal { get; private set; }

        /// <summary>
        /// Define an alias for property name (or field) of a JSON Object
        /// </summary>
        /// <param name="aliasName"></param>
        /// <param name="acceptOriginalName">
        /// Can it accept original name? By default mapping from 'OriginalName' to 'AliasName'.
        /// </param>
        public JsonAlias(string aliasName, bool acceptOriginalName = false)
        {
            Alias = aliasName;
            // Defaults to false, so only the alias maps unless the original name is accepted.
            AcceptOriginal = acceptOriginalName;
        }
    }
}
