/*
 * Network connection kinds reported by the device info provider.
 */
namespace Elravan.Native.DeviceInfo
{
    public enum NetworkType
    {
        None,
        Wifi,
        Mobile,
        Unknown
    }
}
