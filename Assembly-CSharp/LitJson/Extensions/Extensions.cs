/*
 * Adds WriteProperty overloads to JsonWriter for long, string, bool and double values. Each one
 * writes a property name and then its value in one call. It only forwards to WritePropertyName and
 * the matching Write, so both calls act on the same writer state.
 */
namespace LitJson.Extensions
{
    public static class Extensions
    {
        public static void WriteProperty(this JsonWriter w, string name, long value)
        {
            w.WritePropertyName(name);
            w.Write(value);
        }

        public static void WriteProperty(this JsonWriter w, string name, string value)
        {
            w.WritePropertyName(name);
            w.Write(value);
        }
        public static void WriteProperty(this JsonWriter w, string name, bool value)
        {
            w.WritePropertyName(name);
            w.Write(value);
        }

        public static void WriteProperty(this JsonWriter w, string name, double value)
        {
            w.WritePropertyName(name);
            w.Write(value);
        }
    }
}
