/*
 * One entry of a sprite map: an id and the sprite it names.
 */
using System;
using UnityEngine;

namespace Evtedor.Gui.Controllers
{
	[Serializable]
	public class SpriteData
	{
		public string Id;
		public Sprite Sprite;
	}
}
