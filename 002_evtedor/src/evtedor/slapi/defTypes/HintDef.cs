/*
 * Parses one hint entry from a raw object into typed fields. alignment, message, offsetX and
 * offsetY are always read. icon, maxHeight, maxWidth, pointers and target are read only when
 * hasField finds them, and absent ones stay null. Each public property returns its field through a
 * protected _get_ method, with no defaults filled in.
 */
using System.Collections.Generic;
using haxe.lang;

namespace evtedor.slapi.defTypes
{
	public class HintDef
	{
		public HintDef(object value)
		{
			{
				string[] __temp_tmp1 = default(string[]);
				object __temp_expr7 = Runtime.getField(value, "alignment", 1782440675, true);
				// The cast throws InvalidCastException when alignment is not an array. Elements
				// are copied from the last index down to 0 into the same positions, so a source
				// list of left and top becomes a two-element string array in that same order.
				haxe.root.Array arr = (global::haxe.root.Array) __temp_expr7;
				int _g = arr.length;
				string[] newarr = new string[_g];
				while (_g-- > 0)
				{
					newarr[_g] = Runtime.toString(arr.__get(_g));
				}
				
				__temp_tmp1 =newarr;
				this._alignment = __temp_tmp1;
			}
			// Optional key: when it is absent, _icon stays null. Callers must check icon,
			// maxHeight, maxWidth, pointers and target before use.
			if (haxe.root.Reflect.hasField(value, "icon"))
			{
				this._icon = Runtime.toString(Runtime.getField(value, "icon", 1169352569, true));
			}
			
			if (haxe.root.Reflect.hasField(value, "maxHeight"))
			{
				// Runtime.toInt converts the raw number and the result is wrapped in int?, so a
				// present maxHeight of 0 is a real value, distinct from null for an absent key.
				this._maxHeight = (System.Nullable<int>) Runtime.toInt(Runtime.getField(value, "maxHeight", 836180395, true));
			}
			
			if (haxe.root.Reflect.hasField(value, "maxWidth"))
			{
				this._maxWidth = (System.Nullable<int>) Runtime.toInt(Runtime.getField(value, "maxWidth", 1954547906, true));
			}
			
			// message has no presence check, unlike icon and target.
			this._message = Runtime.toString(Runtime.getField(value, "message", 437335495, true));
			// Offsets are read as floating-point values and truncated toward zero by the cast, so
			// -2.5 becomes -2.
			this._offsetX = (int) Runtime.getField_f(value, "offsetX", 1466239333, true);
			this._offsetY = (int) Runtime.getField_f(value, "offsetY", 1466239334, true);
			// An empty pointers object gives an empty name-to-string map, while a missing one
			// leaves _pointers null.
			if (haxe.root.Reflect.hasField(value, "pointers"))
			{
				Dictionary<string, string> __temp_tmp3 = default(Dictionary<string, string>);
				object __temp_expr8 = Runtime.getField(value, "pointers", 744940822, true);
				Dictionary< string, string > obj = new Dictionary<string, string>();
				int _g1 = 0;
				haxe.root.Array fieldsArr = haxe.root.Reflect.fields(__temp_expr8);
				while (_g1 < fieldsArr.length)
				{
					string f = Runtime.toString(fieldsArr.__get(_g1));
					++_g1;
					// Each pointer value is kept as its string form. Add would throw
					// ArgumentException on a repeated name.
					obj.Add(f, Runtime.toString(haxe.root.Reflect.field(__temp_expr8, f)));
				}
				
				__temp_tmp3 =obj;
				this._pointers = __temp_tmp3;
			}
			
			if (haxe.root.Reflect.hasField(value, "target"))
			{
				this._target = Runtime.toString(Runtime.getField(value, "target", 116192081, true));
			}
		}
		
		
		#region target
		public string target
		{
			get { return _get_target(); }
		}
		#endregion
		
		
		#region pointers
		public Dictionary< string, string > pointers
		{
			get { return _get_pointers(); }
		}
		#endregion
		
		
		#region offsetY
		public int offsetY
		{
			get { return _get_offsetY(); }
		}
		#endregion
		
		
		#region offsetX
		public int offsetX
		{
			get { return _get_offsetX(); }
		}
		#endregion
		
		
		#region message
		public string message
		{
			get { return _get_message(); }
		}
		#endregion
		
		
		#region maxWidth
		/// <summary>
		/// HasValue is false exactly when the source entry had no maxWidth key.
		/// </summary>
		public System.Nullable<int> maxWidth
		{
			get { return _get_maxWidth(); }
		}
		#endregion
		
		
		#region maxHeight
		public System.Nullable<int> maxHeight
		{
			get { return _get_maxHeight(); }
		}
		#endregion
		
		
		#region icon
		public string icon
		{
			get { return _get_icon(); }
		}
		#endregion
		
		
		#region alignment
		public string[] alignment
		{
			get { return _get_alignment(); }
		}
		#endregion
		
		
		/// <summary>
		/// Set only in the constructor. The optional ones keep their default null when their key is
		/// missing.
		/// </summary>
		protected string[] _alignment;
		protected string _icon;
		protected System.Nullable<int> _maxHeight;
		protected System.Nullable<int> _maxWidth;
		protected string _message;
		protected int _offsetX;
		protected int _offsetY;
		protected Dictionary<string, string> _pointers;
		protected string _target;
		
		
		#region alignment
		protected string[] _get_alignment ()
		{
			return this._alignment;
		}
		#endregion
		
		
		#region icon
		protected string _get_icon ()
		{
			return this._icon;
		}
		#endregion
		
		
		#region maxHeight
		protected System.Nullable<int> _get_maxHeight ()
		{
			return this._maxHeight;
		}
		#endregion
		
		
		#region maxWidth
		protected System.Nullable<int> _get_maxWidth ()
		{
			return this._maxWidth;
		}
		#endregion
		
		
		#region message
		protected string _get_message ()
		{
			return this._message;
		}
		#endregion
		
		
		#region offsetX
		protected int _get_offsetX ()
		{
			return this._offsetX;
		}
		#endregion
		
		
		#region offsetY
		protected int _get_offsetY ()
		{
			return this._offsetY;
		}
		#endregion
		
		
		#region pointers
		protected Dictionary<string, string> _get_pointers ()
		{
			return this._pointers;
		}
		#endregion
		
		
		#region target
		protected string _get_target ()
		{
			return this._target;
		}
		#endregion
	}
}
