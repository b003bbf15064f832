/*
 * Exporter, factory and importer callback types, each in an internal object-based form and a
 * public generic form.
 */
namespace LitJson
{
    internal delegate void ExporterFunc(object obj, JsonWriter writer);
    public delegate void ExporterFunc<T>(T obj, JsonWriter writer);

    internal delegate object FactoryFunc ();
    public delegate T FactoryFunc<T> ();

    internal delegate object ImporterFunc (object input);
    public delegate TValue ImporterFunc<TJson, TValue>(TJson input);
}
