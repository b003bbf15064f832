/*
 * Reasons a device ID request can fail: unknown, network, or invalid response.
 */
using UnityEngine;

public enum YandexAppMetricaRequestDeviceIDError
{
    UNKNOWN,
    NETWORK,
    INVALID_RESPONSE
}
