/*
 * Wraps Android Java helper objects to answer device questions: storage and memory sizes in
 * megabytes, advertising and hardware ids, proxy, network type and connectivity, country code,
 * clipboard copy and mail. Create returns the Android provider, and each of its methods forwards
 * one call to a Java object built when the provider is constructed. The abstract base holds the
 * parts that need no Java: a hashed device id built from the provider's own MAC lookup, and a
 * Unity reachability check that the Android override tries before asking Java. Dispose releases
 * the Java objects, so no call may follow it.
 */
using System.Security.Cryptography;
using System.Text;
using System;
using Elravan.Native.DeviceInfo;
using Elravan.Auth;
using UnityEngine;

namespace Elravan.Native.DeviceInfo
{
    public static class DeviceInfoProviderFactory
    {
        /// <summary>
        /// Every call builds a new provider and with it four new Java objects; the caller owns the
        /// result, and its Java objects are released only by Dispose.
        /// </summary>
        public static IDeviceInfoProvider Create()
        {
            return new AndroidDeviceInfoProvider();
        }

        class AndroidDeviceInfoProvider : DeviceInfoProviderBase
        {
            /// <summary>
            /// All four Java helpers are created once per provider, at construction, and reused by
            /// every call until Dispose.
            /// </summary>
            AndroidJavaObject _stats = new AndroidJavaObject("com.elravan.common.Statistics");
            AndroidJavaObject _hardware = new AndroidJavaObject("com.elravan.common.Hardware");
            AndroidJavaObject _advertising = new AndroidJavaObject("com.elravan.common.Advertising");
            AndroidJavaObject _clipboard = new AndroidJavaObject("com.elravan.common.Clipboard");

            public override bool IsStorageAvailable()
            {
                return _stats.Call<bool>("IsStorageAvailable");
            }

            /// <summary>
            /// Sizes come back from Java already in megabytes as floats, and no conversion happens
            /// on this side.
            /// </summary>
            public override float GetTotalSpaceMb()
            {
                return _stats.Call<float>("GetTotalSpaceMb");
            }

            public override float GetFreeSpaceMb()
            {
                return _stats.Call<float>("GetFreeSpaceMb");
            }

            public override float GetAppSpaceUsageMb()
            {
                return _stats.Call<float>("GetAppSpaceUsageMb");
            }

            public override float GetUsedMemoryMb()
            {
                return _stats.Call<float>("GetUsedMemoryMb");
            }

            public override float GetAvailableMemoryMb()
            {
                return _stats.Call<float>("GetAvailableMemoryMb");
            }

            public override float GetTotalMemoryMb()
            {
                return _stats.Call<float>("GetTotalMemoryMb");
            }

            public override string GetAdvertisingId()
            {
                return _advertising.Call<string>("GetAdvertisingId");
            }

            public override string GetMacAddress()
            {
                return _hardware.Call<string>("GetMacAddress");
            }

            public override string GetDeviceId()
            {
                return _hardware.Call<string>("GetDeviceId");
            }

            public override string GetProxy()
            {
                return _hardware.Call<string>("GetProxy");
            }

            public override NetworkType GetNetworkType()
            {
                string type = _hardware.Call<string>("GetNetworkType");
                // Java returns the member name as text, which must match a NetworkType name
                // exactly: Enum.Parse here is case sensitive, throws ArgumentException on an
                // unknown name and throws ArgumentNullException on null.
                return (NetworkType)Enum.Parse(typeof(NetworkType), type);
            }

            public override bool IsNetworkConnected()
            {
                // Unity's reachability is checked first, and Java is asked only when Unity reports
                // no LAN or carrier connection, so either source reporting a connection gives
                // true.
                if (base.IsNetworkConnected())
                {
                    return true;
                }

                return _hardware.Call<bool>("IsNetworkConnected");
            }

            public override void CopyToClipboard(string str)
            {
                _clipboard.Call("Copy", str);
            }

            public override string GetDeviceCountryCode()
            {
                return _hardware.Call<string>("GetCountryCode");
            }

            public override void SendMail(string email, string title, string message, string attachmentUri)
            {
                // Mail is a short-lived Java object that needs the current Unity activity; all
                // three handles are disposed when the call returns.
                using (AndroidJavaObject mail = new AndroidJavaObject("com.elravan.common.Mail"))
                {
                    using (AndroidJavaClass up = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                    {
                        using (AndroidJavaObject ca = up.GetStatic<AndroidJavaObject>("currentActivity"))
                        {
                            mail.Call("SendMail", ca, email, title, message, attachmentUri);
                        }
                    }
                }
            }

            /// <summary>
            /// Afterwards the four fields are null, so any later call on the provider, including a
            /// second Dispose, throws NullReferenceException.
            /// </summary>
            public override void Dispose()
            {
                base.Dispose();

                _stats.Dispose();
                _stats = null;

                _hardware.Dispose();
                _hardware = null;

                _advertising.Dispose();
                _advertising = null;

                _clipboard.Dispose();
                _clipboard = null;
            }
        }

        abstract class DeviceInfoProviderBase : IDisposable, IOdinProvider, IDeviceInfoProvider
        {
            public abstract bool IsStorageAvailable();
            public abstract float GetTotalSpaceMb();
            public abstract float GetFreeSpaceMb();
            public abstract float GetUsedMemoryMb();
            public abstract float GetAvailableMemoryMb();
            public abstract float GetTotalMemoryMb();
            public abstract float GetAppSpaceUsageMb();

            public abstract string GetAdvertisingId();
            public abstract string GetMacAddress();
            public abstract string GetDeviceId();
            public abstract string GetProxy();
            public abstract NetworkType GetNetworkType();
            public abstract void CopyToClipboard(string str);
            public abstract void SendMail(string email, string title, string message, string attachmentUri);
            public abstract string GetDeviceCountryCode();

            /// <summary>
            /// Builds a stable anonymous id from the MAC address, or from Unity's device identifier
            /// when that is null or empty, hashed with SHA-1 and written as lowercase hex.
            /// </summary>
            public virtual string GetOdin()
            {
                string identifier = GetMacAddress();
                if (String.IsNullOrEmpty(identifier))
                {
                    identifier = SystemInfo.deviceUniqueIdentifier;
                }

                byte[] textBytes = Encoding.UTF8.GetBytes(identifier); 

                SHA1Managed sha = new SHA1Managed();
                // SHA-1 always gives 20 bytes, so the returned id is always 40 characters long.
                byte[] hash = sha.ComputeHash(textBytes); 

                StringBuilder resultCombinator = new StringBuilder();
                foreach (byte b in hash)
                {
                    // Each byte becomes two zero-padded hex digits, so a byte of 10 becomes "0a"
                    // and the length stays fixed.
                    resultCombinator.Append(string.Format("{0:x2}", b));
                }

                return resultCombinator.ToString();
            }

            public virtual bool IsNetworkConnected()
            {
                // Only LAN and carrier data reachability count as connected, and NotReachable
                // gives false.
                var connectedLan = Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork;
                var connectedWlan = Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork;
                return connectedLan || connectedWlan;
            }

            public virtual bool IsHardwareSupported()
            {
                return true;
            }

            public virtual void Dispose()
            {
            }
        }
    }
}
