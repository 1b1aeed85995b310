namespace evtedor {
	/// <summary>
	/// The game's services: a handler for each service type, and each stored result kept under
	/// self.services.&lt;id&gt; as {id, type, data} until it is used.
	/// </summary>
	public class EvtedorServices : global::elravan.core.Services {
		
		public EvtedorServices(global::haxe.lang.EmptyObject empty) : base(global::haxe.lang.EmptyObject.EMPTY) {
		}
		
		
		public EvtedorServices(global::evtedor.Context context) : base(global::haxe.lang.EmptyObject.EMPTY) {
			global::evtedor.EvtedorServices.__hx_ctor_evtedor_EvtedorServices(this, context);
		}
		
		
		/// <summary>
		/// The context is set before the core constructor, because that constructor calls
		/// initHandlers, which hands the context to each handler.
		/// </summary>
		public static void __hx_ctor_evtedor_EvtedorServices(global::evtedor.EvtedorServices me, global::evtedor.Context context) {
			me.context = context;
			global::elravan.core.Services.__hx_ctor_elravan_core_Services(me, context.storage);
		}
		
		
		public global::evtedor.Context context;
		
		public override global::haxe.ds.StringMap initHandlers() {
			global::haxe.ds.StringMap handlers = new global::haxe.ds.StringMap();
			handlers.set("payment", new global::evtedor.services.PaymentServiceHandler(this.context));
			handlers.set("help", new global::evtedor.services.HelpServiceHandler(this.context));
			handlers.set("incomingGift", new global::evtedor.services.IncomingGiftServiceHandler(this.context));
			handlers.set("incomingWish", new global::evtedor.services.IncomingWishServiceHandler(this.context));
			handlers.set("requestHelp", new global::evtedor.services.RequestHelpServiceHandler(this.context));
			return handlers;
		}
		
		
		/// <summary>
		/// The handler registered for the result's type stores it; an unknown type throws.
		/// </summary>
		public override void storeServiceData(object data) {
			string type = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(data, "type", 1292432058, true));
			global::evtedor.services.IEvtedorServiceHandler handler = ((global::evtedor.services.IEvtedorServiceHandler) (this.handlers.get(type)) );
			if (( handler == null )) {
				throw global::haxe.lang.HaxeException.wrap(global::haxe.lang.Runtime.concat("No handler for service type ", type));
			}
			handler.storeResult(data);
		}
		
		
		public override void clearServiceData(string id) {
			this.context.storage._delete(new global::haxe.root.Array<object>(new object[]{"self", "services", id}));
		}
		
		
		/// <summary>
		/// The type of the result stored under id; throws when nothing is stored under it.
		/// </summary>
		public override object getServiceType(string id) {
			object stored = this.context.storage._get(new global::haxe.root.Array<object>(new object[]{"self", "services", id}));
			if (( stored == null )) {
				throw global::haxe.lang.HaxeException.wrap(global::haxe.lang.Runtime.concat("No stored service with id ", id));
			}
			return global::haxe.lang.Runtime.getField(stored, "type", 1292432058, true);
		}
	}
}
