// Stand-in for the engine's audio: the listener component only; nothing is heard.
namespace UnityEngine
{
    public sealed class AudioListener : Behaviour { }
}
