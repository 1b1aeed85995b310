/*
 * Classifies mission modes and carries the construction hooks the haxe runtime uses to create
 * instances reflectively. isEndless reports whether a mode string is one of three fixed names.
 */
namespace evtedor.modules.util {
    public class MissionUtils : haxe.lang.HxObject {
        public MissionUtils(haxe.lang.EmptyObject empty) {
        }

        public MissionUtils() {
            evtedor.modules.util.MissionUtils.__hx_ctor_evtedor_modules_util_MissionUtils(this);
        }

        public static void __hx_ctor_evtedor_modules_util_MissionUtils(evtedor.modules.util.MissionUtils instance) {
        }

        /// <summary>
        /// Matching is exact and case-sensitive string equality, so "survival" or a null mode
        /// yields false.
        /// </summary>
        public static bool isEndless(string missionMode) {
            unchecked {
                return missionMode == "Survival" || missionMode == "Migration" || missionMode == "Hostage";
            }
        }

        public static object __hx_createEmpty() {
            unchecked {
                return new evtedor.modules.util.MissionUtils(haxe.lang.EmptyObject.EMPTY);
            }
        }

        public static object __hx_create(haxe.root.Array arr) {
            unchecked {
                return new evtedor.modules.util.MissionUtils();
            }
        }
    }
}
