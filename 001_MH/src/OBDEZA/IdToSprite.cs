/*
 * Serializable pair that ties a string id to a sprite.
 */
using UnityEngine;

namespace OBDEZA
{
    [System.Serializable]
    public class IdToSprite
    {
        public Sprite sprite;
        public string id;
    }
}
