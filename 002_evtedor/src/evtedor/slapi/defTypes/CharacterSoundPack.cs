/*
 * Holds four sound identifiers for a character, aggroId, attackId, deathId and hitId, each read as
 * a string from a dynamic object in the constructor with no presence check. Each public property
 * returns its field through a protected getter, and nothing but the constructor or a subclass
 * writes those fields.
 */
using haxe.lang;

namespace evtedor.slapi.defTypes
{
	public class CharacterSoundPack
	{
		public    CharacterSoundPack(object value)
		{
			unchecked
			{
				// Each field passes through Runtime.toString, so the stored ids are strings
				// whatever type the source held.
				this._aggroId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "aggroId", 173585977, true));
				this._attackId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "attackId", 14466499, true));
				this._deathId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "deathId", 1195901999, true));
				this._hitId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "hitId", 661389582, true));
			}
		}
		
		
		#region Properties
		public    string hitId
		{
			get
			{
				return this._get_hitId();
			}
		}
		
		
		public    string deathId
		{
			get
			{
				return this._get_deathId();
			}
		}
		
		
		public    string attackId
		{
			get
			{
				return this._get_attackId();
			}
		}
		
		
		public    string aggroId
		{
			get
			{
				return this._get_aggroId();
			}
		}
		#endregion
		
		
		protected    string _aggroId;
		
		protected    string _attackId;
		
		protected    string _deathId;
		
		protected    string _hitId;
		
		protected    string _get_aggroId()
		{
			return this._aggroId;
		}
		
		
		protected    string _get_attackId()
		{
			return this._attackId;
		}
		
		
		protected    string _get_deathId()
		{
			return this._deathId;
		}
		
		
		protected    string _get_hitId()
		{
			return this._hitId;
		}
		
	}
}
