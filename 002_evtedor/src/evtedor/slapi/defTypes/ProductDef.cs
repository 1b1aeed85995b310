/*
 * Reads a product description from a Haxe object into typed fields when constructed. amount, id
 * and type are read unconditionally, while giftMessage, giftTitle, icon, nextId, ogId, wishMessage
 * and wishTitle are read only if the object has that field. Each value is stored once and
 * afterwards returned by a public property through its protected getter, and the members share no
 * other state.
 */
using System;

namespace evtedor.slapi.defTypes {
	public class ProductDef {
		public ProductDef(Object value) {
			this._amount = ((int)(haxe.lang.Runtime.getField_f(value, "amount", 1426264536, true)));
			// Each optional field is guarded by Reflect.hasField, and an absent field leaves its
			// string at null; for example, a product without giftMessage returns null from
			// giftMessage, so callers must treat null as not set.
			if (haxe.root.Reflect.hasField(value, "giftMessage")) {
				this._giftMessage = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(value, "giftMessage", 376847287, true));
			}
			if (haxe.root.Reflect.hasField(value, "giftTitle")) {
				this._giftTitle = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(value, "giftTitle", 1798160264, true));
			}
			if (haxe.root.Reflect.hasField(value, "icon")) {
				this._icon = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(value, "icon", 1169352569, true));
			}
			// id and type carry no presence check, so every product object is expected to have
			// them; amount is likewise read without a check.
			this._id = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(value, "id", 23515, true));
			if (haxe.root.Reflect.hasField(value, "nextId")) {
				this._nextId = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(value, "nextId", 1919166382, true));
			}
			if (haxe.root.Reflect.hasField(value, "ogId")) {
				this._ogId = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(value, "ogId", 1236080403, true));
			}
			this._type = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(value, "type", 1292432058, true));
			if (haxe.root.Reflect.hasField(value, "wishMessage")) {
				this._wishMessage = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(value, "wishMessage", 742517600, true));
			}
			if (haxe.root.Reflect.hasField(value, "wishTitle")) {
				this._wishTitle = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(value, "wishTitle", 1788019441, true));
			}
		}

		protected int _amount;

		protected string _giftMessage;

		protected string _giftTitle;

		protected string _icon;

		protected string _id;

		protected string _nextId;

		protected string _ogId;

		protected string _type;

		protected string _wishMessage;

		protected string _wishTitle;

		public string wishTitle {
			get {
				return this._get_wishTitle();
			}
		}

		public string wishMessage {
			get {
				return this._get_wishMessage();
			}
		}

		public string type {
			get {
				return this._get_type();
			}
		}

		public string ogId {
			get {
				return this._get_ogId();
			}
		}

		public string nextId {
			get {
				return this._get_nextId();
			}
		}

		public string id {
			get {
				return this._get_id();
			}
		}

		public string icon {
			get {
				return this._get_icon();
			}
		}

		public string giftTitle {
			get {
				return this._get_giftTitle();
			}
		}

		public string giftMessage {
			get {
				return this._get_giftMessage();
			}
		}

		/// <summary>
		/// amount is the only numeric field; every other property returns a string, and the
		/// optional ones may be null.
		/// </summary>
		public int amount {
			get {
				return this._get_amount();
			}
		}

		protected int _get_amount() {
			return this._amount;
		}

		protected string _get_giftMessage() {
			return this._giftMessage;
		}

		protected string _get_giftTitle() {
			return this._giftTitle;
		}

		protected string _get_icon() {
			return this._icon;
		}

		protected string _get_id() {
			return this._id;
		}

		protected string _get_nextId() {
			return this._nextId;
		}

		protected string _get_ogId() {
			return this._ogId;
		}

		protected string _get_type() {
			return this._type;
		}

		protected string _get_wishMessage() {
			return this._wishMessage;
		}

		protected string _get_wishTitle() {
			return this._wishTitle;
		}

	}
}
