/*
 * A Unity component that keeps a serialized array of shaders assigned in the inspector.
 */
using UnityEngine;

namespace Evtedor {
    public class ShadersList : MonoBehaviour {
        [SerializeField]
        private Shader[] _list;
    }
}
