/// <summary>
/// Callback type that takes one YandexAppMetricaConfig argument and returns nothing.
/// </summary>
public delegate void ConfigUpdateHandler(YandexAppMetricaConfig config);
