/*
 * Serializable pair that ties a string id to a sprite.
 */
using UnityEngine;

namespace MH
{
    [System.Serializable]
    public class IdToSprite
    {
        public Sprite sprite;
        public string id;
    }
}
