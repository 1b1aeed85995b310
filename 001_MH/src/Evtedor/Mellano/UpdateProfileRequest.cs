/*
 * Profile-update body whose JSON wraps every tagged field in a SET operation. GetBody serializes
 * the object and drops null values. It then replaces each value whose property carries
 * UpdateProfileSet with an object holding op and value, while the untagged DistinctId stays a
 * plain value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JsonFx.Json;

namespace Evtedor.Mellano {
    [MellanoRequestClass("update_profile")]
    public class UpdateProfileRequest : BaseMellanoRequest {

        /// <summary>
        /// A marker read only by GetBody through reflection. It holds no data and is private, so
        /// only properties of this class can carry it.
        /// </summary>
        private class UpdateProfileSetAttribute : Attribute {
            public UpdateProfileSetAttribute() {
            }
        }

        /// <summary>
        /// distinct user id
        /// </summary>
        [JsonName("distinct_id")]
        public string DistinctId { get; set; }

        [JsonName("app_user_id")]
        [UpdateProfileSet]
        public string AppUserId { get; set; }

        [UpdateProfileSet]
        [JsonName("fb_scoped_id")]
        public string FbScopedId { get; set; }

        [UpdateProfileSet]
        [JsonName("gc_id")]
        public string GcId { get; set; }

        [UpdateProfileSet]
        [JsonName("gp_id")]
        public string GpId { get; set; }

        [UpdateProfileSet]
        [JsonName("push_token")]
        public string PushToken { get; set; }

        [UpdateProfileSet]
        [JsonName("language")]
        public string Language { get; set; }

        /// <summary>
        /// country 2-letters code
        /// </summary>
        [JsonName("country")]
        [UpdateProfileSet]
        public string Сountry { get; set; }

        /// <summary>
        /// gmt offset in hours ie "+8", "-12"
        /// </summary>
        [JsonName("timezone")]
        [UpdateProfileSet]
        public string TimeZone { get; set; }

        /// <summary>
        /// This bool and the long RegDate are never null, so GetBody always sends them, as false or
        /// 0 when unset.
        /// </summary>
        [UpdateProfileSet]
        [JsonName("if_tester")]
        public bool IfTester { get; set; }

        /// <summary>
        /// android|ios|desktop|other
        /// </summary>
        [JsonName("device_platform")]
        [UpdateProfileSet]
        public string DevicePlatform { get; set; }

        [UpdateProfileSet]
        [JsonName("social")]
        public string Social { get; set; }

        /// <summary>
        /// timestamp of registration date
        /// </summary>
        [UpdateProfileSet]
        [JsonName("reg_date")]
        public long RegDate { get; set; }

        [UpdateProfileSet]
        [JsonName("device_id")]
        public string DeviceId { get; set; }

        [JsonName("device_type")]
        [UpdateProfileSet]
        public string DeviceType { get; set; }

        [UpdateProfileSet]
        [JsonName("os_version")]
        public string OsVersion { get; set; }

        [UpdateProfileSet]
        [JsonName("app_version")]
        public string AppVersion { get; set; }

        protected override string GetBody() {
            // The JSON round trip yields a dictionary keyed by JSON names, which is easier to edit
            // than the object.
            var json = JsonWriter.Serialize(this);
            var tempArray = JsonReader.Deserialize<Dictionary<string, object>>(json);
            // ToList copies the keys first, because removing entries while enumerating Keys would
            // throw.
            var key = tempArray.Keys.Where(s => tempArray[s] == null).ToList();
            foreach (var k in key) {
                tempArray.Remove(k);
            }

            var fields = new List<string>();
            // Properties with no JSON name are skipped. The list collects the JSON names of tagged
            // properties only.
            foreach (var prop in GetType().GetProperties()) {
                string name = JsonNameAttribute.GetJsonName(prop);
                if (name != null) {
                    bool hasSetAttr = Attribute.IsDefined(prop, typeof(UpdateProfileSetAttribute));
                    if (hasSetAttr) {
                        fields.Add(name);
                    }
                }
            }
            foreach (var field in fields) {
                // Fields removed as null are left out entirely instead of being sent as a SET of
                // null.
                if (!tempArray.ContainsKey(field)) {
                    continue;
                }
                var val = tempArray[field];
                // For example, AppUserId "42" becomes "app_user_id": {"op": "SET", "value": "42"}.
                tempArray[field] = new Dictionary<string, object> {{"op", "SET"}, {"value", val}};
            }
            return JsonWriter.Serialize(tempArray);
        }
    }
}
