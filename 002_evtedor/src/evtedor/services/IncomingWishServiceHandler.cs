/*
 * Processes incoming wish service results through the context storage. storeResult files the raw
 * result under self, services, id. useResult reads it back, requires the payload's first field to
 * be incomingWish, and pushes a wish record into the Wish pool of the incomings module, with a cap
 * from the definitions. A useResult call for an id that has no stored entry throws. The other
 * members let the haxe runtime construct the handler, get or set its context, and invoke both
 * methods by hash.
 */
namespace evtedor.services {
    public class IncomingWishServiceHandler : haxe.lang.HxObject, haxe.lang.IHxObject, elravan.core.IServiceHandler,
        evtedor.services.IEvtedorServiceHandler {
        /// <summary>
        /// Context giving access to storage, to the commonVariables definition that holds the wish
        /// limit, and to the incomings module.
        /// </summary>
        public evtedor.Context context;
        private static System.Collections.Generic.Dictionary<string, int> fieldIds;

        /// <summary>
        /// Creates the object with context left null; __hx_createEmpty uses this for reflective
        /// construction.
        /// </summary>
        public IncomingWishServiceHandler(haxe.lang.EmptyObject empty) {
        }

        public IncomingWishServiceHandler(evtedor.Context context) {
            evtedor.services.IncomingWishServiceHandler.__hx_ctor_evtedor_services_IncomingWishServiceHandler(this, context);
        }

        public static void __hx_ctor_evtedor_services_IncomingWishServiceHandler(evtedor.services.IncomingWishServiceHandler
            instance, evtedor.Context context) {
            unchecked {
                instance.context = context;
            }
        }

        public static object __hx_createEmpty() {
            unchecked {
                return new evtedor.services.IncomingWishServiceHandler(haxe.lang.EmptyObject.EMPTY);
            }
        }

        /// <summary>
        /// arr slot 0 is cast to Context; a mismatched type throws, and null produces a handler
        /// without a context.
        /// </summary>
        public static object __hx_create(haxe.root.Array arr) {
            unchecked {
                return new evtedor.services.IncomingWishServiceHandler(((evtedor.Context)(arr.__get(0))));
            }
        }

        /// <summary>
        /// Keeps id and type and wraps the raw data in a single-field object. useResult matches
        /// that wrapper's first field name against incomingWish, so the two methods must agree on
        /// this layout.
        /// </summary>
        public virtual void storeResult(object result) {
            unchecked {
                haxe.root.Array key = new haxe.root.Array<object>(new object[] {
                    "self",
                    "services",
                    haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(result, "id", 23515, true))
                });
                object entry = null;
                string entryId =
                    haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(result, "id", 23515, true));
                string entryType =
                    haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(result, "type", 1292432058, true));
                object entryData = null;
                object rawData = haxe.lang.Runtime.getField(result, "data", 1113806378, true);
                entryData = new haxe.lang.DynamicObject(new int[] {380652845},
                    new object[] {rawData}, new int[] { }, new double[] { });
                entry = new haxe.lang.DynamicObject(new int[] {23515, 1113806378, 1292432058},
                    new object[] {entryId, entryData, entryType}, new int[] { }, new double[] { });
                // The key path matches the one useResult builds from its id.
                this.context.storage._set(key, entry);
            }
        }

        public virtual void useResult(string id, double time) {
            unchecked {
                object result = null;
                object stored = null;
                // If no entry exists for the id, the null check below throws before any payload
                // field is read.
                object value = this.context.storage._get(new haxe.root.Array<object>(new object[] {"self", "services", id}));
                if ((value != null)) {
                    stored = value;
                } else {
                    throw haxe.lang.HaxeException.wrap(
                        "Value is null! (at src/evtedor/services/IncomingWishServiceHandler.hx:20: characters 15-60)");
                }

                result = stored;
                object copy = null;
                // Reflect.fields is taken on the stored data and only its first name is compared;
                // later names are ignored.
                string dataKey = haxe.lang.Runtime.toString(haxe.root.Reflect.fields(
                    haxe.lang.Runtime.getField(result, "data", 1113806378, true)).__get((0)));
                // incomingWish leads to copying the nested payload. Any other first field name
                // throws, with a message naming the id and the expected key.
                switch (dataKey) {
                    case "incomingWish":
                    {
                        object field = haxe.root.Reflect.field(haxe.lang.Runtime.getField(result, "data", 1113806378,
                            true), dataKey);
                        copy = elravan.core.CopyObject.copyObjectDynamic(field);
                        break;
                    }


                    default:
                    {
                        throw haxe.lang.HaxeException.wrap(haxe.lang.Runtime.concat(
                            haxe.lang.Runtime.concat("Невалидные данные для сервиса с id = ", id),
                            ". Ожидается incomingWish"));
                    }
                }

                object holder = copy;
                // The wish limit is read from commonVariables on every call as a double and cast
                // to int, truncating toward zero, so 4.5 becomes 4.
                int maxIncomingWishes = ((int)(haxe.lang.Runtime.getField_f(
                    this.context.defs._get(new haxe.root.Array<object>(new object[] {"commonVariables"})),
                    "maxIncomingWishes", 412647583, true)));
                object wish = null;
                string wishId =
                    haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(holder, "wishId", 1440582882, true));
                string userId =
                    haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(holder, "userId", 1106197254, true));
                // The wish record holds wishId under the id hash, a constant true, and userId from
                // the copied payload.
                wish = new haxe.lang.DynamicObject(
                    new int[] {23515, 1095891606, 1812864752}, new object[] {wishId, true,
                        userId}, new int[] { }, new double[] { });
                // The record goes to the Wish pool together with the cap, which this method passes
                // on without comparing it against any count.
                this.context.modules.incomings.pushInPool("Wish", wish, maxIncomingWishes);
            }
        }

        public override object __hx_setField(string field, int hash, object value, bool handleProperties) {
            unchecked {
                switch (hash) {
                    // Hash of the context field; the assignment casts the value to Context and
                    // throws on any other type.
                    case 427267567:
                    {
                        this.context = ((evtedor.Context)(value));
                        return value;
                    }


                    default:
                    {
                        return base.__hx_setField(field, hash, value, handleProperties);
                    }
                }
            }
        }

        public override object __hx_getField(string field, int hash, bool throwErrors, bool isCheck,
            bool handleProperties) {
            unchecked {
                switch (hash) {
                    // Reading a method name by hash yields a closure bound to this instance, for
                    // later dynamic calls.
                    case 1057945732:
                    {
                        return new haxe.lang.Closure(this, "useResult", 1057945732);
                    }


                    case 433885086:
                    {
                        return new haxe.lang.Closure(this, "storeResult", 433885086);
                    }


                    case 427267567:
                    {
                        return this.context;
                    }


                    default:
                    {
                        return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
                    }
                }
            }
        }

        public override object __hx_invokeField(string field, int hash, haxe.root.Array dynargs) {
            unchecked {
                switch (hash) {
                    // Slot 0 is converted to the id string and slot 1 to the time as a double.
                    // Both handled cases return null, and other hashes fall back to the base
                    // class.
                    case 1057945732:
                    {
                        this.useResult(haxe.lang.Runtime.toString(dynargs.__get(0)),
                            haxe.lang.Runtime.toDouble(dynargs.__get(1)));
                        break;
                    }


                    case 433885086:
                    {
                        this.storeResult(dynargs.__get(0));
                        break;
                    }


                    default:
                    {
                        return base.__hx_invokeField(field, hash, dynargs);
                    }
                }

                return null;
            }
        }

        /// <summary>
        /// Puts context in the list before the base class adds its own field names.
        /// </summary>
        public override void __hx_getFields(haxe.root.Array<object> baseArr) {
            unchecked {
                baseArr.push("context");
                base.__hx_getFields(baseArr);
            }
        }
    }
}
