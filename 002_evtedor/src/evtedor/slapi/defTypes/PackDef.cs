/*
 * Turns a Haxe object that describes a pack into typed fields: plain strings, a reusable flag, two
 * string-to-int tables built from sub-object field names, and a string array of products. The
 * constructor reads every field once, in order, and nothing changes afterwards; each public
 * property returns its field through a protected getter. commonIcon and ribbonText are read only
 * when present, while the other fields are read without a presence check.
 */
using System;

namespace evtedor.slapi.defTypes {
	public class PackDef {
		public PackDef(Object value) {
			// Optional field: when commonIcon is absent the field keeps its default of null, so
			// readers must allow for a missing icon.
			if (haxe.root.Reflect.hasField(value, "commonIcon")) {
				this._commonIcon = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(value, "commonIcon", 1255406148, true));
			}
			this._description = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(value, "description", 1595738364, true));
			this._name = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(value, "name", 1224700491, true));
			System.Collections.Generic.Dictionary<string,int> priceMap = null;
			// price is expected to be an object whose field names become keys and whose values are
			// converted with Runtime.toInt; an object with no fields gives an empty dictionary.
			Object priceObject = haxe.lang.Runtime.getField(value, "price", 1217089161, true);
			System.Collections.Generic.Dictionary<string,int> priceResult = new System.Collections.Generic.Dictionary<string,int>(){ };
			{
				int index = 0;
				haxe.root.Array fieldNames = haxe.root.Reflect.fields(priceObject);
				while (index < fieldNames.length) {
					string key = haxe.lang.Runtime.toString(fieldNames.__get(index));
					++index;
					priceResult.Add(key, haxe.lang.Runtime.toInt(haxe.root.Reflect.@field(priceObject, key)));
				}
			}
			priceMap = priceResult;
			this._price = priceMap;
			string[] productsList = null;
			haxe.root.Array productsArray = ((haxe.root.Array)(haxe.lang.Runtime.getField(value, "products", 1307662948, true)));
			// The index starts at the array length and the loop post-decrements it, so a
			// three-element array is filled at positions 2, 1 and 0 and ends in the same order as
			// the source; an empty array gives a zero-length result without entering the loop.
			int productIndex = productsArray.length;
			string[] productsResult = new string[productIndex];
			while ((productIndex)-- > 0) {
				productsResult[productIndex] = haxe.lang.Runtime.toString(productsArray.__get(productIndex));
			}
			productsList = productsResult;
			this._products = productsList;
			System.Collections.Generic.Dictionary<string,int> profitMap = null;
			Object profitObject = haxe.lang.Runtime.getField(value, "profit", 894630852, true);
			System.Collections.Generic.Dictionary<string,int> profitResult = new System.Collections.Generic.Dictionary<string,int>(){ };
			{
				int index = 0;
				haxe.root.Array fieldNames = haxe.root.Reflect.fields(profitObject);
				while (index < fieldNames.length) {
					string key1 = haxe.lang.Runtime.toString(fieldNames.__get(index));
					++index;
					// Dictionary.Add throws on a repeated key, so each profit field name must
					// occur once.
					profitResult.Add(key1, haxe.lang.Runtime.toInt(haxe.root.Reflect.@field(profitObject, key1)));
				}
			}
			profitMap = profitResult;
			this._profit = profitMap;
			this._reusable = haxe.lang.Runtime.toBool(haxe.lang.Runtime.getField(value, "reusable", 531433195, true));
			if (haxe.root.Reflect.hasField(value, "ribbonText")) {
				this._ribbonText = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(value, "ribbonText", 1714974179, true));
			}
		}

		protected string _commonIcon;

		protected string _description;

		protected string _name;

		protected System.Collections.Generic.Dictionary<string,int> _price;

		protected string[] _products;

		protected System.Collections.Generic.Dictionary<string,int> _profit;

		protected bool _reusable;

		protected string _ribbonText;

		public string ribbonText {
			get {
				return this._get_ribbonText();
			}
		}

		public bool reusable {
			get {
				return this._get_reusable();
			}
		}

		/// <summary>
		/// Like price and products, this returns the stored object itself, so a caller that edits
		/// it changes what every later reader sees.
		/// </summary>
		public System.Collections.Generic.Dictionary<string,int> profit {
			get {
				return this._get_profit();
			}
		}

		public string[] products {
			get {
				return this._get_products();
			}
		}

		public System.Collections.Generic.Dictionary<string,int> price {
			get {
				return this._get_price();
			}
		}

		public string name {
			get {
				return this._get_name();
			}
		}

		public string description {
			get {
				return this._get_description();
			}
		}

		public string commonIcon {
			get {
				return this._get_commonIcon();
			}
		}

		protected string _get_commonIcon() {
			return this._commonIcon;
		}

		protected string _get_description() {
			return this._description;
		}

		protected string _get_name() {
			return this._name;
		}

		protected System.Collections.Generic.Dictionary<string,int> _get_price() {
			return this._price;
		}

		protected string[] _get_products() {
			return this._products;
		}

		protected System.Collections.Generic.Dictionary<string,int> _get_profit() {
			return this._profit;
		}

		protected bool _get_reusable() {
			return this._reusable;
		}

		protected string _get_ribbonText() {
			return this._ribbonText;
		}

	}
}
