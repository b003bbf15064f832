/*
 * Internal LitJson enum of five conditions, not visible outside its assembly.
 */
namespace LitJson
{
    internal enum Condition
    {
        InArray,
        InObject,
        NotAProperty,
        Property,
        Value
    }
}
