/*
 * Builds a consumable definition from a dynamic object by reading its orderInUI, price, type and
 * value fields in the constructor, then exposes them through read-only properties that each return
 * a stored field via a protected getter.
 */
using System.Collections.Generic;

namespace evtedor.slapi.defTypes {
    public class ConsumableDef {
        protected int _orderInUI;

        protected Dictionary<string, int> _price;

        protected string _type;

        protected double _value;

        public ConsumableDef(object value) {
            _orderInUI = (int)haxe.lang.Runtime.getField_f(value, "orderInUI", 1674814759, true);
            Dictionary<string, int> @out = null;
            object arr = haxe.lang.Runtime.getField(value, "price", 1217089161, true);
            Dictionary<string, int> @out1 = new Dictionary<string, int>();
            int index = 0;
            // Walks every field name of the price object and stores that field's value, converted
            // to int, under the same name, so a price like {gold: 5} becomes one entry "gold" ->
            // 5.
            haxe.root.Array<object> fieldNames = haxe.root.Reflect.fields(arr);
            while ((index < fieldNames.length)) {
                string attr = haxe.lang.Runtime.toString(fieldNames.__get(index));
                 ++index;
                @out1.Add(attr, haxe.lang.Runtime.toInt(haxe.root.Reflect.field(arr, attr)));
            }
            @out = @out1;
            this._price = @out;
            this._type = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(value, "type", 1292432058, true));
            // Read as a floating-point number, unlike orderInUI, which is cast to int.
            this._value = haxe.lang.Runtime.getField_f(value, "value", 834174833, true);
        }

        public double value {
            get { return this._get_value(); }
        }

        public string type {
            get { return this._get_type(); }
        }

        /// <summary>
        /// Returns the stored dictionary itself, so changes made by a caller show up in this
        /// definition.
        /// </summary>
        public Dictionary<string, int> price {
            get { return this._get_price(); }
        }

        public int orderInUI {
            get { return this._get_orderInUI(); }
        }

        protected int _get_orderInUI() {
            return this._orderInUI;
        }

        protected Dictionary<string, int> _get_price() {
            return this._price;
        }

        protected string _get_type() {
            return this._type;
        }

        protected double _get_value() {
            return this._value;
        }
    }
}
