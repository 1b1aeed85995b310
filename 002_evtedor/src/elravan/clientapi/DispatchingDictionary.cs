using System;
using System.Collections.Generic;

namespace elravan.clientapi {
	/// <summary>
	/// Client-side mirror of a dynamic map (an object whose field names are keys): a dictionary
	/// built from the dynamic object, converting each key and value, and kept current by Dispatch.
	/// ItemChanged reports an entry that was set (with its new value) or deleted (with null).
	/// </summary>
	public class DispatchingDictionary<TKey, TValue, TEventValue> : Dictionary<TKey, TValue>, IDispatcher {
		public DispatchingDictionary(Func<string, TKey> keyConverter, Func<object, TValue> valueConverter, object source) {
			this._keyConverter = keyConverter;
			this._valueConverter = valueConverter;
			// A map that does not exist yet reads as empty.
			if (source != null) {
				global::haxe.root.Array fields = global::haxe.root.Reflect.fields(source);
				for (int i = 0; i < fields.length; i++) {
					string field = global::haxe.lang.Runtime.toString(fields.__get(i));
					this[keyConverter(field)] = valueConverter(global::haxe.root.Reflect.field(source, field));
				}
			}
		}


		public event Action<TKey, TEventValue> ItemChanged;


		/// <summary>
		/// The top of path is the entry's key. With no segment below it, the entry is replaced by
		/// the converted value, or removed when the value is null, and ItemChanged is raised. With
		/// more segments the change goes on to the entry's own Dispatch.
		/// </summary>
		public virtual bool Dispatch(Stack<string> path, object value) {
			string segment = path.Pop();
			TKey key = this._keyConverter(segment);
			if (path.Count == 0) {
				TEventValue eventValue;
				if (value == null) {
					this.Remove(key);
					eventValue = default(TEventValue);
				}
				else {
					TValue item = this._valueConverter(value);
					this[key] = item;
					eventValue = (TEventValue) (object) item;
				}
				Action<TKey, TEventValue> itemChanged = this.ItemChanged;
				if (itemChanged != null) {
					itemChanged(key, eventValue);
				}
				return true;
			}
			TValue entry;
			IDispatcher dispatcher = this.TryGetValue(key, out entry) ? entry as IDispatcher : null;
			if (dispatcher == null) {
				throw new Exception("Invalid change dispatch: " + segment);
			}
			return dispatcher.Dispatch(path, value);
		}


		protected Func<string, TKey> _keyConverter;

		protected Func<object, TValue> _valueConverter;
	}
}
