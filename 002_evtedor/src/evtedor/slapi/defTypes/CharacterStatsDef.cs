/*
 * Read-only record of a character's combat and movement stats, built from a dynamic object. The
 * constructor reads required numbers with getField_f, which returns a double directly, and
 * required strings and flags through Runtime.toString and Runtime.toBool. The optional timing and
 * distance values are copied only when Reflect.hasField finds their key and are otherwise left as
 * null Nullable values. Every public property forwards to a protected getter over its backing
 * field.
 */
using System;
using haxe.lang;

namespace evtedor.slapi.defTypes
{
	public class CharacterStatsDef
	{
		public    CharacterStatsDef(object value)
		{
			unchecked
			{
				this._bundleName = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "bundleName", 1623358189, true));
				// The effect timings and minimum distance are all optional; each stays null when
				// its key is missing, so callers must check HasValue before use.
				if (global::haxe.root.Reflect.hasField(value, "effectActiveTime"))
				{
					this._effectActiveTime = new global::System.Nullable<double>(global::haxe.lang.Runtime.toDouble(global::haxe.lang.Runtime.getField(value, "effectActiveTime", 1189819108, true)));
				}
				
				if (global::haxe.root.Reflect.hasField(value, "effectCooldownTime"))
				{
					this._effectCooldownTime = new global::System.Nullable<double>(global::haxe.lang.Runtime.toDouble(global::haxe.lang.Runtime.getField(value, "effectCooldownTime", 1826271625, true)));
				}
				
				if (global::haxe.root.Reflect.hasField(value, "effectMinDistanceToPlayer"))
				{
					this._effectMinDistanceToPlayer = new global::System.Nullable<double>(global::haxe.lang.Runtime.toDouble(global::haxe.lang.Runtime.getField(value, "effectMinDistanceToPlayer", 1370615090, true)));
				}
				
				// Keys are read in alphabetical order; nothing depends on that order, since each
				// read is independent of the others.
				this._isBrave = global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(value, "isBrave", 1433326006, true));
				// getField_f hands back the number as a double, so speeds and health keep
				// fractions such as 2.5 without any cast.
				this._maxHealth = global::haxe.lang.Runtime.getField_f(value, "maxHealth", 747715168, true);
				this._name = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "name", 1224700491, true));
				this._patrolSpeed = global::haxe.lang.Runtime.getField_f(value, "patrolSpeed", 374422363, true);
				this._runSpeed = global::haxe.lang.Runtime.getField_f(value, "runSpeed", 161402940, true);
				// soundPackId is kept as text only; no lookup of the pack happens here.
				this._soundPackId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "soundPackId", 382027075, true));
				if (global::haxe.root.Reflect.hasField(value, "timeAfterDeath"))
				{
					// timeAfterDeath is the one optional integer: Runtime.toInt converts the boxed
					// value and the result is wrapped in Nullable<int>, null when the key is
					// absent.
					this._timeAfterDeath = new global::System.Nullable<int>(((int) (global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "timeAfterDeath", 1504064997, true))) ));
				}
				
				if (global::haxe.root.Reflect.hasField(value, "timeToAttack"))
				{
					this._timeToAttack = new global::System.Nullable<double>(global::haxe.lang.Runtime.toDouble(global::haxe.lang.Runtime.getField(value, "timeToAttack", 535527632, true)));
				}
				
				// The wounded values are required doubles; no range is enforced, so a
				// woundedProbability above 1 or below 0 is stored as given.
				this._woundedPercent = global::haxe.lang.Runtime.getField_f(value, "woundedPercent", 491586291, true);
				this._woundedProbability = global::haxe.lang.Runtime.getField_f(value, "woundedProbability", 281210339, true);
				this._woundedSpeed = global::haxe.lang.Runtime.getField_f(value, "woundedSpeed", 1176758325, true);
			}
		}
		
		
		#region Properties
		public    double woundedSpeed
		{
			get
			{
				return this._get_woundedSpeed();
			}
		}
		
		
		public    double woundedProbability
		{
			get
			{
				return this._get_woundedProbability();
			}
		}
		
		
		public    double woundedPercent
		{
			get
			{
				return this._get_woundedPercent();
			}
		}
		
		
		/// <summary>
		/// timeToAttack and the other Nullable properties return null for a key the source object
		/// lacked.
		/// </summary>
		public    global::System.Nullable<double> timeToAttack
		{
			get
			{
				return this._get_timeToAttack();
			}
		}
		
		
		public    global::System.Nullable<int> timeAfterDeath
		{
			get
			{
				return this._get_timeAfterDeath();
			}
		}
		
		
		public    string soundPackId
		{
			get
			{
				return this._get_soundPackId();
			}
		}
		
		
		public    double runSpeed
		{
			get
			{
				return this._get_runSpeed();
			}
		}
		
		
		public    double patrolSpeed
		{
			get
			{
				return this._get_patrolSpeed();
			}
		}
		
		
		public    string name
		{
			get
			{
				return this._get_name();
			}
		}
		
		
		public    double maxHealth
		{
			get
			{
				return this._get_maxHealth();
			}
		}
		
		
		public    bool isBrave
		{
			get
			{
				return this._get_isBrave();
			}
		}
		
		
		public    global::System.Nullable<double> effectMinDistanceToPlayer
		{
			get
			{
				return this._get_effectMinDistanceToPlayer();
			}
		}
		
		
		public    global::System.Nullable<double> effectCooldownTime
		{
			get
			{
				return this._get_effectCooldownTime();
			}
		}
		
		
		public    global::System.Nullable<double> effectActiveTime
		{
			get
			{
				return this._get_effectActiveTime();
			}
		}
		
		
		public    string bundleName
		{
			get
			{
				return this._get_bundleName();
			}
		}
		#endregion
		
		
		protected    string _bundleName;
		
		/// <summary>
		/// Null means the source had no effectActiveTime key; a present key with value 0 is stored
		/// as 0, not null.
		/// </summary>
		protected    global::System.Nullable<double> _effectActiveTime;
		
		protected    global::System.Nullable<double> _effectCooldownTime;
		
		protected    global::System.Nullable<double> _effectMinDistanceToPlayer;
		
		protected    bool _isBrave;
		
		protected    double _maxHealth;
		
		protected    string _name;
		
		protected    double _patrolSpeed;
		
		protected    double _runSpeed;
		
		protected    string _soundPackId;
		
		/// <summary>
		/// Held as Nullable&lt;int&gt; rather than Nullable&lt;double&gt;, unlike the other
		/// optional timings.
		/// </summary>
		protected    global::System.Nullable<int> _timeAfterDeath;
		
		protected    global::System.Nullable<double> _timeToAttack;
		
		protected    double _woundedPercent;
		
		protected    double _woundedProbability;
		
		protected    double _woundedSpeed;
		
		protected    string _get_bundleName()
		{
			return this._bundleName;
		}
		
		
		protected    global::System.Nullable<double> _get_effectActiveTime()
		{
			return this._effectActiveTime;
		}
		
		
		protected    global::System.Nullable<double> _get_effectCooldownTime()
		{
			return this._effectCooldownTime;
		}
		
		
		protected    global::System.Nullable<double> _get_effectMinDistanceToPlayer()
		{
			return this._effectMinDistanceToPlayer;
		}
		
		
		protected    bool _get_isBrave()
		{
			return this._isBrave;
		}
		
		
		protected    double _get_maxHealth()
		{
			return this._maxHealth;
		}
		
		
		protected    string _get_name()
		{
			return this._name;
		}
		
		
		protected    double _get_patrolSpeed()
		{
			return this._patrolSpeed;
		}
		
		
		protected    double _get_runSpeed()
		{
			return this._runSpeed;
		}
		
		
		protected    string _get_soundPackId()
		{
			return this._soundPackId;
		}
		
		
		protected    global::System.Nullable<int> _get_timeAfterDeath()
		{
			return this._timeAfterDeath;
		}
		
		
		protected    global::System.Nullable<double> _get_timeToAttack()
		{
			return this._timeToAttack;
		}
		
		
		protected    double _get_woundedPercent()
		{
			return this._woundedPercent;
		}
		
		
		protected    double _get_woundedProbability()
		{
			return this._woundedProbability;
		}
		
		
		protected    double _get_woundedSpeed()
		{
			return this._woundedSpeed;
		}
		
	}
}
