/*
 * Read-only record built from a dynamic object: the constructor copies each named field once into
 * a protected backing field, and every public property returns it through a protected getter.
 * Required fields are read without a presence check, while targetStats is read only when the key
 * exists.
 */
using System;
using haxe.lang;

namespace evtedor.slapi.defTypes
{
	public class AchievementDef
	{
		public    AchievementDef(object value)
		{
			unchecked
			{
				this._group = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "group", 435467071, true));
				this._name = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "name", 1224700491, true));
				// getField_f yields a double and the cast truncates toward zero, so an order of
				// 2.9 becomes 2.
				this._order = ((int) (global::haxe.lang.Runtime.getField_f(value, "order", 891351182, true)) );
				this._reportSocial = global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(value, "reportSocial", 1632252801, true));
				// When the key is absent, _targetStats keeps its default of null, which the
				// targetStats property reports as no value.
				if (global::haxe.root.Reflect.hasField(value, "targetStats"))
				{
					this._targetStats = new global::System.Nullable<int>(((int) (global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "targetStats", 342052110, true))) ));
				}
				
				this._type = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "type", 1292432058, true));
			}
		}
		
		
		#region Properties
		/// <summary>
		/// Properties have getters only; values come from the constructor or from a subclass
		/// writing the protected fields.
		/// </summary>
		public    string type
		{
			get
			{
				return this._get_type();
			}
		}
		
		
		public    global::System.Nullable<int> targetStats
		{
			get
			{
				return this._get_targetStats();
			}
		}
		
		
		public    bool reportSocial
		{
			get
			{
				return this._get_reportSocial();
			}
		}
		
		
		public    int order
		{
			get
			{
				return this._get_order();
			}
		}
		
		
		public    string name
		{
			get
			{
				return this._get_name();
			}
		}
		
		
		public    string group
		{
			get
			{
				return this._get_group();
			}
		}
		#endregion
		
		
		protected    string _group;
		
		protected    string _name;
		
		protected    int _order;
		
		protected    bool _reportSocial;
		
		protected    global::System.Nullable<int> _targetStats;
		
		protected    string _type;
		
		protected    string _get_group()
		{
			return this._group;
		}
		
		
		protected    string _get_name()
		{
			return this._name;
		}
		
		
		protected    int _get_order()
		{
			return this._order;
		}
		
		
		protected    bool _get_reportSocial()
		{
			return this._reportSocial;
		}
		
		
		protected    global::System.Nullable<int> _get_targetStats()
		{
			return this._targetStats;
		}
		
		
		protected    string _get_type()
		{
			return this._type;
		}
		
	}
}
