/*
 * Native device queries behind one provider interface: storage and memory sizes as float
 * megabytes, device and advertising identifiers, network state and type, hardware support,
 * clipboard, country code, and mail composition.
 */
using Elravan.Auth;

namespace Elravan.Native.DeviceInfo
{
    public interface IDeviceInfoProvider : IOdinProvider
    {
        bool IsStorageAvailable();
        float GetTotalSpaceMb();
        float GetFreeSpaceMb();
        float GetAppSpaceUsageMb();

        float GetUsedMemoryMb();
        float GetAvailableMemoryMb();
        float GetTotalMemoryMb();

        string GetAdvertisingId();
        string GetMacAddress();
        string GetDeviceId();

        string GetProxy();
        bool IsNetworkConnected();
        NetworkType GetNetworkType();

        bool IsHardwareSupported();

        void CopyToClipboard( string str );

        string GetDeviceCountryCode();

		void SendMail(string email, string title, string message, string attachmentUri);
    }
}
