using UnityEngine;

namespace MH{
    public static class ConsumableType {
        public const string InHunt = "InHunt";
        public const string Custom = "Custom";
    }
}
