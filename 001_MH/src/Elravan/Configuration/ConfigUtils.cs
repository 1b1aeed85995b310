/*
 * Where the bundled config lives among the Resources: Config/config for every platform, and
 * Config/config_<platform> (android, ios, ...) for what one platform changes.
 */
using UnityEngine;

namespace Elravan.Configuration
{
    public static class ConfigUtils
    {
        private const string MainConfig = "Config/config";

        public static string GetMainConfigResourcePath()
        {
            return MainConfig;
        }

        public static string GetPlatformDependentConfigResourcePath()
        {
            return MainConfig + "_" + GetPlatformName();
        }

        private static string GetPlatformName()
        {
            switch (Application.platform)
            {
                case RuntimePlatform.Android:
                    return "android";
                case RuntimePlatform.IPhonePlayer:
                    return "ios";
                default:
                    return Application.platform.ToString().ToLowerInvariant();
            }
        }
    }
}
