/*
 * Keeps per-type lists of incoming messages under self.incomings in context.storage, where each
 * key is a type name such as "Gift", "Wish" or "RequestHelp" and each value is an array of
 * incoming objects. pushInPool appends to a list while trimming it to a capacity, findAndRemove
 * takes out the first entry that matches an id and/or a sender, and acceptIncomings clears isNew
 * across a whole list. Each of these reads the list, passes it through
 * CopyObject.copyObjectDynamic, changes the result and writes it back to the same path. applyHelp
 * instead records the first help per sender in self.collectiveMissionsFriends.
 */
using System;
using haxe.lang;

namespace evtedor.modules
{
    /// <summary>
    /// Incoming messages pool
    /// </summary>
    public class IncomingModule : HxObject {
        /// <summary>
        /// Leaves context null; it must be set, for example through __hx_setField, before any
        /// method runs.
        /// </summary>
        public IncomingModule(haxe.lang.EmptyObject empty)
        {
        }


        /// <summary>
        /// Delegates to the static constructor, which stores the shared Context.
        /// </summary>
        public IncomingModule(global::evtedor.Context context)
        {
            global::evtedor.modules.IncomingModule.__hx_ctor_evtedor_modules_IncomingModule(this, context);
        }


        public static void __hx_ctor_evtedor_modules_IncomingModule(global::evtedor.modules.IncomingModule __temp_me48, global::evtedor.Context context)
        {
            __temp_me48.context = context;
        }


        /// <summary>
        /// Returns an instance that has no context yet.
        /// </summary>
        public static object __hx_createEmpty()
        {
            return new global::evtedor.modules.IncomingModule(haxe.lang.EmptyObject.EMPTY);
        }


        /// <summary>
        /// Element 0 of arr must be a Context, or the cast throws InvalidCastException.
        /// </summary>
        public static object __hx_create(haxe.root.Array arr)
        {
            return new global::evtedor.modules.IncomingModule(((global::evtedor.Context) (arr.__get(0))));
        }


        /// <summary>
        /// Shared entry point to storage and the other modules.
        /// </summary>
        public global::evtedor.Context context;

        /// <summary>
        /// Set isNew false for type of incomings
        /// </summary>
        public virtual void acceptIncomings(string type)
        {
            object incs = null;
            {
                // self.incomings must exist even when the requested type is absent, or the call
                // throws.
                object _this = this.context.storage._get(new haxe.root.Array(new object[]{"self", "incomings"}));
                if (( _this == null ))
                {
                    throw haxe.lang.HaxeException.wrap("Value is null! (at src/evtedor/modules/IncomingModule.hx:16: characters 24-66)");
                }
                else
                {
                    incs = _this;
                }

            }

            // A type with no list is left as it is; no empty list is created.
            if (global::haxe.root.Reflect.hasField(incs, type))
            {
                {
                    global::haxe.root.Array arr = ((global::haxe.root.Array) (global::elravan.core.CopyObject.copyObjectDynamic(((global::haxe.root.Array) (global::haxe.root.Reflect.field(incs, type)) ))) );
                    {
                        int _g1 = 0;
                        int _g = arr.length;
                        while (( _g1 < _g ))
                        {
                            int i = _g1++;
                            // Sets isNew to false on every entry of the type, whatever its id or
                            // sender.
                            global::haxe.lang.Runtime.setField(arr.__get(i), "isNew", 1095891606, ((object) (false) ));
                        }

                    }

                    // Writes the whole updated array back under its type, replacing the stored
                    // list.
                    this.context.storage._set(new haxe.root.Array(new object[]{"self", "incomings", type}), ((object) (arr) ));
                }

            }

        }


        /// <summary>
        /// Find and remove incoming by some params
        /// </summary>
        public virtual bool findAndRemove(string type, string id, string senderId)
        {
            object incs = null;
            {
                // The pool object is required. A missing type, or no match within it, returns
                // false instead of throwing.
                object _this = this.context.storage._get(new haxe.root.Array(new object[]{"self", "incomings"}));
                if (( _this == null ))
                {
                    throw haxe.lang.HaxeException.wrap("Value is null! (at src/evtedor/modules/IncomingModule.hx:28: characters 24-66)");
                }
                else
                {
                    incs = _this;
                }

            }

            if (global::haxe.root.Reflect.hasField(incs, type))
            {
                {
                    global::haxe.root.Array arr = ((global::haxe.root.Array) (global::elravan.core.CopyObject.copyObjectDynamic(((global::haxe.root.Array) (global::haxe.root.Reflect.field(incs, type)) ))) );
                    {
                        int _g1 = 0;
                        int _g = arr.length;
                        while (( _g1 < _g ))
                        {
                            int i = _g1++;
                            object inc = arr.__get(i);
                            // A null id or senderId acts as a wildcard for that criterion. With
                            // both null, the first entry of the list matches.
                            bool foundById = true;
                            bool foundBySender = true;
                            // Ids are compared as strings after conversion. Example: id "g1" with
                            // senderId null matches the first entry whose id is "g1".
                            if ((( ! (( string.Equals(id, (string) null) )) ) && ( ! ((string.Equals(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(inc, "id", 23515, true)), id))) )))
                            {
                                foundById = false;
                            }

                            if ((( ! (( string.Equals(senderId, (string) null) )) ) && ( ! ((string.Equals(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(inc, "senderId", 1812864752, true)), senderId))) )))
                            {
                                foundBySender = false;
                            }

                            // Only the first match is removed. The loop ends by returning right
                            // after removal, so changing the array mid-loop does not affect the
                            // iteration.
                            if ((foundById && foundBySender))
                            {
                                arr.remove(inc);
                                // The storage write happens only when something was removed, so a
                                // false result leaves storage untouched.
                                this.context.storage._set(new haxe.root.Array(new object[]{"self", "incomings", type}), ((object) (arr) ));
                                return true;
                            }

                        }

                    }

                }

            }

            // Returned when the type has no list or no entry matches. Callers such as sendGift use
            // this to tell whether a matching incoming existed.
            return false;
        }


        /// <summary>
        /// Pushk incoming in pool (with capacity)
        /// </summary>
        public virtual void pushInPool(string type, object incoming, int capacity)
        {
            // A sender keeps at most one RequestHelp entry: the older one from the same senderId
            // is removed first. findAndRemove writes storage before the read below, so the read
            // sees the removal.
            if (string.Equals(type, "RequestHelp"))
            {
                this.findAndRemove(type, null, global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(incoming, "senderId", 1812864752, true)));
            }

            // Starts empty when the type has no list yet, so the first push creates it.
            global::haxe.root.Array arr = new global::haxe.root.Array();
            object incs = null;
            {
                object _this = this.context.storage._get(new haxe.root.Array(new object[]{"self", "incomings"}));
                if (( _this == null ))
                {
                    throw haxe.lang.HaxeException.wrap("Value is null! (at src/evtedor/modules/IncomingModule.hx:83: characters 24-66)");
                }
                else
                {
                    incs = _this;
                }

            }

            // A type that already has a list is read through CopyObject.copyObjectDynamic before
            // trimming and appending.
            if (global::haxe.root.Reflect.hasField(incs, type))
            {
                arr = ((global::haxe.root.Array) (global::elravan.core.CopyObject.copyObjectDynamic(((global::haxe.root.Array) (global::haxe.root.Reflect.field(incs, type)) ))) );
            }

            // Drops entries from the front, the oldest first, so that after the push the length
            // equals capacity. Example: capacity 5 and length 7: 7 - 5 + 1 = 3 are removed,
            // leaving 4, and the push makes 5. With capacity 0 on an empty list nothing is
            // removed, and the push leaves one entry.
            if (( arr.length >= capacity ))
            {
                arr.splice(0, ((int) (arr.length - capacity + 1) ));
            }

            // New entries go at the end, which keeps the list ordered from oldest to newest for
            // the trim above.
            arr.push(incoming);
            this.context.storage._set(new haxe.root.Array(new object[]{"self", "incomings", type}), ((object) (arr) ));
        }


        /// <summary>
        /// Handle help incoming and push in my old missions
        /// </summary>
        public virtual void applyHelp(object incoming)
        {
            object old = null;
            {
                // Maps sender ids to help ids and must already exist in storage.
                object _this = this.context.storage._get(new haxe.root.Array(new object[]{"self", "collectiveMissionsFriends"}));
                if (( _this == null ))
                {
                    throw haxe.lang.HaxeException.wrap("Value is null! (at src/evtedor/modules/IncomingModule.hx:96: characters 40-98)");
                }
                else
                {
                    old = _this;
                }

            }

            // Only the first help from each sender is kept; later ones from the same sender are
            // ignored.
            if (global::haxe.root.Reflect.hasField(old, global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(incoming, "senderId", 1812864752, true))))
            {
                return ;
            }

            // Stores the incoming's id under its senderId key. The incomings pool itself is not
            // changed here.
            this.context.storage._set(new haxe.root.Array(new object[]{"self", "collectiveMissionsFriends", global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(incoming, "senderId", 1812864752, true))}), global::haxe.lang.Runtime.getField(incoming, "id", 23515, true));
        }


        /// <summary>
        /// 427267567 is the hash of context; other fields are passed to the base class.
        /// </summary>
        public override object __hx_setField(string field, int hash, object value, bool handleProperties)
        {
            if (hash == 427267567)
            {
                this.context = ((global::evtedor.Context) (value) );
                return value;
            }

            return base.__hx_setField(field, hash, value, handleProperties);
        }


        /// <summary>
        /// Returns a bound Closure for each method hash, or the context value for its hash. Unknown
        /// hashes go to the base class.
        /// </summary>
        public override object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties)
        {
            switch (hash)
            {
                case 786051919:
                {
                    return new global::haxe.lang.Closure(this, "applyHelp", 786051919);
                }
                
                case 1520551131:
                {
                    return new global::haxe.lang.Closure(this, "pushInPool", 1520551131);
                }
                
                case 1498875650:
                {
                    return new global::haxe.lang.Closure(this, "findAndRemove", 1498875650);
                }
                
                case 1656304805:
                {
                    return new global::haxe.lang.Closure(this, "acceptIncomings", 1656304805);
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


        /// <summary>
        /// Converts dynargs to the parameter types in declaration order and calls the matching
        /// method.
        /// </summary>
        public override object __hx_invokeField(string field, int hash, haxe.root.Array dynargs)
        {
            switch (hash)
            {
                case 786051919:
                {
                    this.applyHelp(dynargs.__get(0));
                    break;
                }
                
                case 1520551131:
                {
                    this.pushInPool(global::haxe.lang.Runtime.toString(dynargs.__get(0)), dynargs.__get(1), global::haxe.lang.Runtime.toInt(dynargs.__get(2)));
                    break;
                }
                
                case 1498875650:
                {
                    // The only method here with a result, so it returns the boolean directly
                    // instead of breaking to the shared null.
                    return this.findAndRemove(global::haxe.lang.Runtime.toString(dynargs.__get(0)), global::haxe.lang.Runtime.toString(dynargs.__get(1)), global::haxe.lang.Runtime.toString(dynargs.__get(2)));
                }
                
                case 1656304805:
                {
                    this.acceptIncomings(global::haxe.lang.Runtime.toString(dynargs.__get(0)));
                    break;
                }
                
                default:
                {
                    return base.__hx_invokeField(field, hash, dynargs);
                }
                
            }

            // Shared null return for the three void methods.
            return null;
        }


        /// <summary>
        /// context is the only instance field reported before the base class adds its own.
        /// </summary>
        public override void __hx_getFields(haxe.root.Array baseArr)
        {
            baseArr.push("context");
            {
                base.__hx_getFields(baseArr);
            }

        }


    }
}
