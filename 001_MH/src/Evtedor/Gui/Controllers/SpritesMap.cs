/*
 * Maps string ids to sprites by linear search, returning the first matching entry's sprite, or
 * null when no id matches.
 */
using System;
using UnityEngine;

namespace Evtedor.Gui.Controllers {
    [Serializable]
    public class SpritesMap {
        [SerializeField] private SpriteData[] _spritesMap;

        public SpritesMap() {
        }

        public Sprite GetSprite(string id) {
            foreach(var cd in _spritesMap) {
                if(cd.Id == id){
                    return cd.Sprite;
                }
            }
            return null;
        }
    }
}
