/*
 * Record of an action: an id string plus its arguments, copied from a dynamic object into a plain
 * string array at construction and exposed through read-only properties.
 */
using System;
using haxe.lang;

namespace evtedor.slapi.defTypes
{
	public class ActionDef
	{
		public    ActionDef(object value)
		{
			unchecked
			{
				this._actionId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "actionId", 1628788017, true));
				global::haxe.root.Array source = ((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(value, "args", 1081380189, true)) );
				int count = source.length;
				string[] result = new string[count];
				// Post-decrement fills the array from the end: with 3 args the body runs for 2, 1,
				// 0; an empty args array gives a zero-length result.
				while (count-- > 0)
				{
					result[count] = global::haxe.lang.Runtime.toString(source.__get(count));
				}
				
				this._args = result;
			}
		}
		
		
		#region Properties
		public    string[] args
		{
			get
			{
				return this._get_args();
			}
		}
		
		
		public    string actionId
		{
			get
			{
				return this._get_actionId();
			}
		}
		#endregion
		
		
		protected    string _actionId;
		
		protected    string[] _args;
		
		protected    string _get_actionId()
		{
			return this._actionId;
		}
		
		
		protected    string[] _get_args()
		{
			return this._args;
		}
		
	}
}
