/*
 * Handles help service results in two steps against the shared context storage. storeResult saves
 * an incoming result under the path self, services, id. useResult later reads that entry back,
 * checks its payload and turns it into a help record passed to the incomings module. The two calls
 * meet through storage, so useResult fails for an id until an entry exists at that path. The
 * remaining members let the haxe runtime create the handler, read or set its context, and call
 * both methods by field hash.
 */
namespace evtedor.services {
    public class HelpServiceHandler : haxe.lang.HxObject, haxe.lang.IHxObject, elravan.core.IServiceHandler,
        evtedor.services.IEvtedorServiceHandler {
        /// <summary>
        /// Shared context that supplies the storage both methods use and the incomings module that
        /// receives help. It is set by the constructor or through __hx_setField.
        /// </summary>
        public evtedor.Context context;
        private static System.Collections.Generic.Dictionary<string, int> fieldIds;

        /// <summary>
        /// Builds an instance without running the initialiser, so context stays null until it is
        /// set; __hx_createEmpty uses this path.
        /// </summary>
        public HelpServiceHandler(haxe.lang.EmptyObject empty) {
        }

        public HelpServiceHandler(evtedor.Context context) {
            evtedor.services.HelpServiceHandler.__hx_ctor_evtedor_services_HelpServiceHandler(this, context);
        }

        public static void __hx_ctor_evtedor_services_HelpServiceHandler(evtedor.services.HelpServiceHandler
            instance, evtedor.Context context) {
            unchecked {
                instance.context = context;
            }
        }

        public static object __hx_createEmpty() {
            unchecked {
                return new evtedor.services.HelpServiceHandler(haxe.lang.EmptyObject.EMPTY);
            }
        }

        /// <summary>
        /// Reflective factory: element 0 of arr is cast to Context. A value of any other type
        /// throws InvalidCastException, while null yields a handler with a null context.
        /// </summary>
        public static object __hx_create(haxe.root.Array arr) {
            unchecked {
                return new evtedor.services.HelpServiceHandler(((evtedor.Context)(arr.__get(0))));
            }
        }

        /// <summary>
        /// Copies id and type from the result and nests the raw data one level deeper inside a
        /// one-field wrapper before storing. useResult later reads the wrapper's first field name,
        /// so this shape must match what it checks.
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
                entryData = new haxe.lang.DynamicObject(new int[] {1158361793},
                    new object[] {rawData}, new int[] { }, new double[] { });
                entry = new haxe.lang.DynamicObject(new int[] {23515, 1113806378, 1292432058},
                    new object[] {entryId, entryData, entryType}, new int[] { }, new double[] { });
                // The key path here is the same one useResult builds from its id argument.
                this.context.storage._set(key, entry);
            }
        }

        public virtual void useResult(string id, double time) {
            unchecked {
                object result = null;
                object stored = null;
                // Looks up the entry for this id; a missing entry throws instead of letting a null
                // flow into the field reads below.
                object value = this.context.storage._get(new haxe.root.Array<object>(new object[] {"self", "services", id}));
                if ((value != null)) {
                    stored = value;
                } else {
                    throw haxe.lang.HaxeException.wrap("Value is null! (at src/evtedor/services/HelpServiceHandler.hx:19: characters 15-60)");
                }

                result = stored;
                object copy = null;
                // Only the first field name of the stored data object is inspected; any further
                // fields are ignored.
                string dataKey = haxe.lang.Runtime.toString(haxe.root.Reflect.fields(
                    haxe.lang.Runtime.getField(result, "data", 1113806378, true)).__get((0)));
                // A first field named help selects the copy path. Any other name throws, with a
                // message naming the id and the expected key.
                switch (dataKey) {
                    case "help":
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
                            ". Ожидается help"));
                    }
                }

                // The payload must provide missionQueueId and userId; both are converted to
                // strings.
                object holder = copy;
                object help = null;
                string missionQueueId =
                    haxe.lang.Runtime.toString(
                        haxe.lang.Runtime.getField(holder, "missionQueueId", 984898784, true));
                string userId =
                    haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(holder, "userId", 1106197254, true));
                // The help record holds missionQueueId under the same hash used for id elsewhere,
                // then a constant true, then userId.
                help = new haxe.lang.DynamicObject(new int[] {
                        23515, 1095891606, 1812864752
                    }, new object[] {missionQueueId, true, userId}, new int[] { },
                    new double[] { });
                this.context.modules.incomings.applyHelp(help);
            }
        }

        public override object __hx_setField(string field, int hash, object value, bool handleProperties) {
            unchecked {
                switch (hash) {
                    // Hash of the context field: a write replaces the handler's context, and the
                    // cast throws if the value is not a Context.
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
                    // Reading a method name by hash returns a closure bound to this instance, so
                    // dynamic callers can invoke it later.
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
                    // Positional arguments are unpacked here: slot 0 becomes the id string and
                    // slot 1 the time as a double. Both handled cases fall through to return null,
                    // since the methods return nothing.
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
        /// Adds context before the base class appends its own field names.
        /// </summary>
        public override void __hx_getFields(haxe.root.Array baseArr) {
            unchecked {
                baseArr.push("context");
                base.__hx_getFields(baseArr);
            }
        }
    }
}
