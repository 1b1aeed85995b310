/*
 * Read-only record for one level of an achievement, filled from a dynamic object in the
 * constructor. achievementId, level, reward and text are read unconditionally; the remaining
 * string fields and targetCount are copied only when Reflect.hasField finds their key, so absent
 * ones stay null. The reward sub-object is flattened into a string-to-int dictionary, and each
 * public property returns its value through a protected getter.
 */
using System;
using System.Collections.Generic;
using haxe.lang;

namespace evtedor.slapi.defTypes
{
	public class AchievementLevelDef
	{
		public    AchievementLevelDef(object value)
		{
			unchecked
			{
				this._achievementId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "achievementId", 398539306, true));
				// The double from getField_f is truncated toward zero by the cast, so a level of
				// 3.0 gives 3 and 3.6 also gives 3.
				this._level = ((int) (global::haxe.lang.Runtime.getField_f(value, "level", 1919096196, true)) );
				// Each optional string is copied only when its key exists, so a missing key leaves
				// the field null rather than reaching getField.
				if (global::haxe.root.Reflect.hasField(value, "missionType"))
				{
					this._missionType = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "missionType", 792392998, true));
				}
				
				if (global::haxe.root.Reflect.hasField(value, "monsterPattern"))
				{
					this._monsterPattern = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "monsterPattern", 2024403286, true));
				}
				
				if (global::haxe.root.Reflect.hasField(value, "resourceType"))
				{
					this._resourceType = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "resourceType", 342620840, true));
				}
				
				// The reward object has no fixed keys; every key it holds becomes one dictionary
				// entry.
				object _g = global::haxe.lang.Runtime.getField(value, "reward", 186260335, true);
				global::System.Collections.Generic.Dictionary<string, int> rewards = new global::System.Collections.Generic.Dictionary<string, int>() {};
				{
					// Reflect.fields lists the object's field names and the loop walks them by
					// index; an object with no fields leaves the dictionary empty.
					global::haxe.root.Array _this = global::haxe.root.Reflect.fields(_g);
					int i = 0;
					while (i < _this.length)
					{
						string key = global::haxe.lang.Runtime.toString(_this.__get(i));
						++i;
						// Each value passes through Runtime.toInt, so a reward of gold 50 and gems
						// 2 becomes the entries gold mapped to 50 and gems mapped to 2; Add throws
						// if a key repeats.
						rewards.Add(key, global::haxe.lang.Runtime.toInt(global::haxe.root.Reflect.@field(_g, key)));
					}
					
				}
				
				this._reward = rewards;
				// targetCount is wrapped in a Nullable so callers can tell a missing count from a
				// count of 0.
				if (global::haxe.root.Reflect.hasField(value, "targetCount"))
				{
					this._targetCount = new global::System.Nullable<int>(((int) (global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "targetCount", 1522211774, true))) ));
				}
				
				this._text = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "text", 1291439277, true));
				if (global::haxe.root.Reflect.hasField(value, "unlockBundle"))
				{
					this._unlockBundle = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "unlockBundle", 210924902, true));
				}
				
				if (global::haxe.root.Reflect.hasField(value, "unlockText"))
				{
					this._unlockText = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "unlockText", 400706961, true));
				}
				
				if (global::haxe.root.Reflect.hasField(value, "weaponGroup"))
				{
					this._weaponGroup = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "weaponGroup", 1753362115, true));
				}
				
				if (global::haxe.root.Reflect.hasField(value, "weaponName"))
				{
					this._weaponName = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "weaponName", 1692848967, true));
				}
				
			}
		}
		
		
		#region Properties
		/// <summary>
		/// weaponName and the other properties backed by optional keys return null when the source
		/// object lacked that key.
		/// </summary>
		public    string weaponName
		{
			get
			{
				return this._get_weaponName();
			}
		}
		
		
		public    string weaponGroup
		{
			get
			{
				return this._get_weaponGroup();
			}
		}
		
		
		public    string unlockText
		{
			get
			{
				return this._get_unlockText();
			}
		}
		
		
		public    string unlockBundle
		{
			get
			{
				return this._get_unlockBundle();
			}
		}
		
		
		public    string text
		{
			get
			{
				return this._get_text();
			}
		}
		
		
		public    global::System.Nullable<int> targetCount
		{
			get
			{
				return this._get_targetCount();
			}
		}
		
		
		/// <summary>
		/// reward returns the stored dictionary itself, so a caller that changes it changes what
		/// every later read of this property sees.
		/// </summary>
		public    Dictionary<string, int> reward
		{
			get
			{
				return this._get_reward();
			}
		}
		
		
		public    string resourceType
		{
			get
			{
				return this._get_resourceType();
			}
		}
		
		
		public    string monsterPattern
		{
			get
			{
				return this._get_monsterPattern();
			}
		}
		
		
		public    string missionType
		{
			get
			{
				return this._get_missionType();
			}
		}
		
		
		public    int level
		{
			get
			{
				return this._get_level();
			}
		}
		
		
		public    string achievementId
		{
			get
			{
				return this._get_achievementId();
			}
		}
		#endregion
		
		
		protected    string _achievementId;
		
		protected    int _level;
		
		protected    string _missionType;
		
		protected    string _monsterPattern;
		
		protected    string _resourceType;
		
		/// <summary>
		/// Keys are the field names of the source reward object; values are their int amounts.
		/// </summary>
		protected    Dictionary<string, int> _reward;
		
		protected    global::System.Nullable<int> _targetCount;
		
		protected    string _text;
		
		protected    string _unlockBundle;
		
		protected    string _unlockText;
		
		protected    string _weaponGroup;
		
		protected    string _weaponName;
		
		protected    string _get_achievementId()
		{
			return this._achievementId;
		}
		
		
		protected    int _get_level()
		{
			return this._level;
		}
		
		
		protected    string _get_missionType()
		{
			return this._missionType;
		}
		
		
		protected    string _get_monsterPattern()
		{
			return this._monsterPattern;
		}
		
		
		protected    string _get_resourceType()
		{
			return this._resourceType;
		}
		
		
		protected    Dictionary<string, int> _get_reward()
		{
			return this._reward;
		}
		
		
		protected    global::System.Nullable<int> _get_targetCount()
		{
			return this._targetCount;
		}
		
		
		protected    string _get_text()
		{
			return this._text;
		}
		
		
		protected    string _get_unlockBundle()
		{
			return this._unlockBundle;
		}
		
		
		protected    string _get_unlockText()
		{
			return this._unlockText;
		}
		
		
		protected    string _get_weaponGroup()
		{
			return this._weaponGroup;
		}
		
		
		protected    string _get_weaponName()
		{
			return this._weaponName;
		}
		
	}
}
