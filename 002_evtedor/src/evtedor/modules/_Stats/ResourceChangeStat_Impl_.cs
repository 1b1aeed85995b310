/*
 * Builds and fills dynamic statistic records for resource changes. _new creates a record holding
 * the distinct id, the time zone, the change type as "spend" or "receive", and the reason's
 * constructor name and details. The record also starts with an empty resource name, an amount of 0
 * and a fixed numeric value. add then sets the resource name and amount on such a record.
 */
namespace evtedor.modules._Stats {
	public sealed class ResourceChangeStat_Impl_ {
		
		private static global::System.Collections.Generic.Dictionary<string, int> am;
		
		/// <summary>
		/// reasonDetails is the reason's first parameter as a string for constructor indexes 0 to
		/// 8, and an empty string for indexes 9 to 15; any other index leaves it null.
		/// </summary>
		public static   object _new(string distinctId, string timezone, evtedor.modules.ResourceChangeType type, ResourceChangeReason reason) {
			object this1 = default(object);
			string reasonName = global::haxe.root.Type.enumConstructor(((object) (reason) ));
			string reasonDetails = default(string);
			switch (reason.index) {
				case 0:
				{
					reasonDetails = global::haxe.lang.Runtime.toString(((object) (reason.@params[0]) ));
					break;
				}
				
				case 1:
				{
					reasonDetails = global::haxe.lang.Runtime.toString(((object) (reason.@params[0]) ));
					break;
				}
				
				case 2:
				{
					reasonDetails = global::haxe.lang.Runtime.toString(((object) (reason.@params[0]) ));
					break;
				}
				
				case 3:
				{
					reasonDetails = global::haxe.lang.Runtime.toString(((object) (reason.@params[0]) ));
					break;
				}
				
				case 4:
				{
					reasonDetails = global::haxe.lang.Runtime.toString(((object) (reason.@params[0]) ));
					break;
				}
				
				case 5:
				{
					reasonDetails = global::haxe.lang.Runtime.toString(((object) (reason.@params[0]) ));
					break;
				}
				
				case 6:
				{
					reasonDetails = global::haxe.lang.Runtime.toString(((object) (reason.@params[0]) ));
					break;
				}
				
				case 7:
				{
					reasonDetails = global::haxe.lang.Runtime.toString(((object) (reason.@params[0]) ));
					break;
				}
				
				case 8:
				{
					reasonDetails = global::haxe.lang.Runtime.toString(((object) (reason.@params[0]) ));
					break;
				}
				
				case 9:
				case 10:
				case 11:
				case 12:
				case 13:
				case 14:
				case 15:
				{
					reasonDetails = ((string) ("") );
					break;
				}
				
				
			}
			
			string resourceString = default(string);
			// Spend maps to "spend" and Receive to "receive"; the record stores this lowercase
			// text, not the enum tag.
			switch (((int) (type.index) )) {
				case 0:
				{
					resourceString = ((string) ("spend") );
					break;
				}
				
				case 1:
				{
					resourceString = ((string) ("receive") );
					break;
				}
				
				
			}
			
			this1 = ((object) (new global::haxe.lang.DynamicObject(new int[]{109115577, 312499406, 313673513, 971700030, 1656313941, 1904486783}, new object[]{timezone, ((string) ("") ), resourceString, distinctId, reasonName, reasonDetails}, new int[]{1088435744, 1426264536}, new double[]{30106.0, 0.0})) );
			return this1;
		}
		
		
		/// <summary>
		/// Sets the record's resource and amount, where amount replaces the earlier value rather
		/// than adding to it. A negative amount throws a HaxeException whose message names the
		/// amount and the resource, and zero is allowed.
		/// </summary>
		public static   void add(object this1, string res, int amount) {
			if (( amount < 0 )) {
				throw haxe.lang.HaxeException.wrap(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat("Попытка добавить отрицательное число ", global::haxe.lang.Runtime.toString(((object) (amount) )) ), " ресурса "), res), " в стату"));
			}
			
			// Only "hard", "souls" and "soft" are mapped, to "Hard", "Souls" and "Soft"; any other
			// name leaves resource as it was, which is empty on a fresh record. Example: add(stat,
			// "soft", 50) gives resource "Soft" and amount 50.0.
			switch (res) {
				case "hard":
				{
					global::haxe.lang.Runtime.setField(this1,  "resource", 312499406,  ((object) (((string) ("Hard") )) ));
					break;
				}
				
				
				case "souls":
				{
					global::haxe.lang.Runtime.setField(this1,  "resource", 312499406,  ((object) (((string) ("Souls") )) ));
					break;
				}
				
				
				case "soft":
				{
					global::haxe.lang.Runtime.setField(this1,  "resource", 312499406,  ((object) (((string) ("Soft") )) ));
					break;
				}
				
				
			}
			
			global::haxe.lang.Runtime.setField_f(this1,  "amount", 1426264536,  ((double) (amount) ));
		}
		
		
	}
}
