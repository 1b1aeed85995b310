/*
 * Builds one tutorial step record from a dynamic object. The constructor reads baseId, two
 * booleans, two lists that become ActionDef arrays and five lists that become string arrays. It
 * also reads an optional nextStepId, the only key tested with Reflect.hasField before reading.
 * Each ActionDef array element is built by passing the list entry to the ActionDef constructor.
 * Every list is copied into a new array of the same length and order. The public properties are
 * get-only and forward to protected getters that return the stored fields, arrays included.
 */
using System;
using haxe.lang;
using evtedor.slapi.serialization;
namespace evtedor.slapi.defTypes {
	public class TutorialStepDef {
		
		/// <summary>
		/// Apart from nextStepId, every key is read unconditionally, so the input is expected to
		/// hold all of them. A list key holding null makes its length access throw
		/// NullReferenceException, and the fields after it are then never set.
		/// </summary>
		public TutorialStepDef(object value) {
			#line default
			{
				{
					#line 144 "src/evtedor/slapi/defTypes/../defTypes/TutorialStepDef.hx"
					#line 144 "src/evtedor/slapi/defTypes/../defTypes/TutorialStepDef.hx"
					// baseId is converted with Runtime.toString, and nothing here substitutes a
					// default for a null value.
					this._baseId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "baseId", 1428688460, true));
					
				}
				
			}
			
			{
				{
					#line 145 "src/evtedor/slapi/defTypes/../defTypes/TutorialStepDef.hx"
					#line 145 "src/evtedor/slapi/defTypes/../defTypes/TutorialStepDef.hx"
					// The Runtime.toBool result goes into a plain bool rather than a Nullable, so
					// this flag cannot record absence the way the optional flags in ProductValue
					// can.
					this._canTriggerByPrev = global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(value, "canTriggerByPrev", 1038257554, true));
					
				}
				
			}
			
			{
				{
					#line 146 "src/evtedor/slapi/defTypes/../defTypes/TutorialStepDef.hx"
					{
						#line 146 "src/evtedor/slapi/defTypes/../defTypes/TutorialStepDef.hx"
						// completeActions is a list of objects. Each object is handed to the
						// ActionDef constructor, so how an entry is parsed is decided there, not
						// here.
						global::haxe.root.Array this2 = ((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(value, "completeActions", 321627204, true)) );
						#line 146 "src/evtedor/slapi/defTypes/../defTypes/TutorialStepDef.hx"
						// The array is sized from the list length: a list of 2 entries gives a
						// 2-slot array filled at indexes 0 and 1, and an empty list gives an empty
						// array.
						global::evtedor.slapi.defTypes.ActionDef[] this1 = new global::evtedor.slapi.defTypes.ActionDef[this2.length];
						{
							#line 146 "src/evtedor/slapi/defTypes/../defTypes/TutorialStepDef.hx"
							int _g = 0;
							#line 146 "src/evtedor/slapi/defTypes/../defTypes/TutorialStepDef.hx"
							while (( _g < this2.length )) {
								
								#line 146 "src/evtedor/slapi/defTypes/../defTypes/TutorialStepDef.hx"
								object _el = this2.__get(_g);
								
								#line 146 "src/evtedor/slapi/defTypes/../defTypes/TutorialStepDef.hx"
								this1[_g] = new global::evtedor.slapi.defTypes.ActionDef(_el);
								
								#line 146 "src/evtedor/slapi/defTypes/../defTypes/TutorialStepDef.hx"
								_g = ( _g + 1 );
								
							}
							
						}
						
						#line 146 "src/evtedor/slapi/defTypes/../defTypes/TutorialStepDef.hx"
						this._completeActions = this1;
						
					}
					
				}
				
			}
			
			{
				{
					#line 147 "src/evtedor/slapi/defTypes/../defTypes/TutorialStepDef.hx"
					{
						#line 147 "src/evtedor/slapi/defTypes/../defTypes/TutorialStepDef.hx"
						// completeConditions starts a pattern shared with completeTriggerType,
						// playerState, startConditions and startTriggerType. Each builds a new
						// string array of the list's length and stores every entry at the same
						// index after Runtime.toString.
						global::haxe.root.Array this4 = ((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(value, "completeConditions", 1382876305, true)) );
						#line 147 "src/evtedor/slapi/defTypes/../defTypes/TutorialStepDef.hx"
						string[] this3 = new string[this4.length];
						{
							#line 147 "src/evtedor/slapi/defTypes/../defTypes/TutorialStepDef.hx"
							int _g1 = 0;
							#line 147 "src/evtedor/slapi/defTypes/../defTypes/TutorialStepDef.hx"
							while (( _g1 < this4.length )) {
								
								#line 147 "src/evtedor/slapi/defTypes/../defTypes/TutorialStepDef.hx"
								object _el1 = this4.__get(_g1);
								
								#line 147 "src/evtedor/slapi/defTypes/../defTypes/TutorialStepDef.hx"
								// Each entry is stored through Runtime.toString, with no check on
								// its type.
								this3[_g1] = global::haxe.lang.Runtime.toString(_el1);
								
								#line 147 "src/evtedor/slapi/defTypes/../defTypes/TutorialStepDef.hx"
								_g1 = ( _g1 + 1 );
								
							}
							
						}
						
						#line 147 "src/evtedor/slapi/defTypes/../defTypes/TutorialStepDef.hx"
						this._completeConditions = this3;
						
					}
					
				}
				
			}
			
			{
				{
					#line 148 "src/evtedor/slapi/defTypes/../defTypes/TutorialStepDef.hx"
					{
						#line 148 "src/evtedor/slapi/defTypes/../defTypes/TutorialStepDef.hx"
						// completeTriggerType is a list of strings, like the conditions, not a
						// single value.
						global::haxe.root.Array this6 = ((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(value, "completeTriggerType", 1942044633, true)) );
						#line 148 "src/evtedor/slapi/defTypes/../defTypes/TutorialStepDef.hx"
						string[] this5 = new string[this6.length];
						{
							#line 148 "src/evtedor/slapi/defTypes/../defTypes/TutorialStepDef.hx"
							int _g2 = 0;
							#line 148 "src/evtedor/slapi/defTypes/../defTypes/TutorialStepDef.hx"
							while (( _g2 < this6.length )) {
								
								#line 148 "src/evtedor/slapi/defTypes/../defTypes/TutorialStepDef.hx"
								object _el2 = this6.__get(_g2);
								
								#line 148 "src/evtedor/slapi/defTypes/../defTypes/TutorialStepDef.hx"
								this5[_g2] = global::haxe.lang.Runtime.toString(_el2);
								
								#line 148 "src/evtedor/slapi/defTypes/../defTypes/TutorialStepDef.hx"
								_g2 = ( _g2 + 1 );
								
							}
							
						}
						
						#line 148 "src/evtedor/slapi/defTypes/../defTypes/TutorialStepDef.hx"
						this._completeTriggerType = this5;
						
					}
					
				}
				
			}
			
			#line 149 "src/evtedor/slapi/defTypes/../defTypes/TutorialStepDef.hx"
			// nextStepId is the only optional key. When the key is absent, _nextStepId stays null,
			// so callers must handle a null nextStepId.
			if (global::haxe.root.Reflect.hasField(value, "nextStepId")) {
				
				#line 150 "src/evtedor/slapi/defTypes/../defTypes/TutorialStepDef.hx"
				this._nextStepId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "nextStepId", 1036993434, true));
				
			}
			
			{
				{
					#line 152 "src/evtedor/slapi/defTypes/../defTypes/TutorialStepDef.hx"
					{
						#line 152 "src/evtedor/slapi/defTypes/../defTypes/TutorialStepDef.hx"
						// playerState uses the same string-array conversion as the condition
						// lists.
						global::haxe.root.Array this8 = ((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(value, "playerState", 183114480, true)) );
						#line 152 "src/evtedor/slapi/defTypes/../defTypes/TutorialStepDef.hx"
						string[] this7 = new string[this8.length];
						{
							#line 152 "src/evtedor/slapi/defTypes/../defTypes/TutorialStepDef.hx"
							int _g3 = 0;
							#line 152 "src/evtedor/slapi/defTypes/../defTypes/TutorialStepDef.hx"
							while (( _g3 < this8.length )) {
								
								#line 152 "src/evtedor/slapi/defTypes/../defTypes/TutorialStepDef.hx"
								object _el3 = this8.__get(_g3);
								
								#line 152 "src/evtedor/slapi/defTypes/../defTypes/TutorialStepDef.hx"
								this7[_g3] = global::haxe.lang.Runtime.toString(_el3);
								
								#line 152 "src/evtedor/slapi/defTypes/../defTypes/TutorialStepDef.hx"
								_g3 = ( _g3 + 1 );
								
							}
							
						}
						
						#line 152 "src/evtedor/slapi/defTypes/../defTypes/TutorialStepDef.hx"
						this._playerState = this7;
						
					}
					
				}
				
			}
			
			{
				{
					#line 153 "src/evtedor/slapi/defTypes/../defTypes/TutorialStepDef.hx"
					#line 153 "src/evtedor/slapi/defTypes/../defTypes/TutorialStepDef.hx"
					// showMaskImage, like canTriggerByPrev, is a required plain bool.
					this._showMaskImage = global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(value, "showMaskImage", 871332370, true));
					
				}
				
			}
			
			{
				{
					#line 154 "src/evtedor/slapi/defTypes/../defTypes/TutorialStepDef.hx"
					{
						#line 154 "src/evtedor/slapi/defTypes/../defTypes/TutorialStepDef.hx"
						// startActions mirrors completeActions: each list object becomes a new
						// ActionDef in its original position.
						global::haxe.root.Array this10 = ((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(value, "startActions", 1490675643, true)) );
						#line 154 "src/evtedor/slapi/defTypes/../defTypes/TutorialStepDef.hx"
						global::evtedor.slapi.defTypes.ActionDef[] this9 = new global::evtedor.slapi.defTypes.ActionDef[this10.length];
						{
							#line 154 "src/evtedor/slapi/defTypes/../defTypes/TutorialStepDef.hx"
							int _g4 = 0;
							#line 154 "src/evtedor/slapi/defTypes/../defTypes/TutorialStepDef.hx"
							while (( _g4 < this10.length )) {
								
								#line 154 "src/evtedor/slapi/defTypes/../defTypes/TutorialStepDef.hx"
								object _el4 = this10.__get(_g4);
								
								#line 154 "src/evtedor/slapi/defTypes/../defTypes/TutorialStepDef.hx"
								this9[_g4] = new global::evtedor.slapi.defTypes.ActionDef(_el4);
								
								#line 154 "src/evtedor/slapi/defTypes/../defTypes/TutorialStepDef.hx"
								_g4 = ( _g4 + 1 );
								
							}
							
						}
						
						#line 154 "src/evtedor/slapi/defTypes/../defTypes/TutorialStepDef.hx"
						this._startActions = this9;
						
					}
					
				}
				
			}
			
			{
				{
					#line 155 "src/evtedor/slapi/defTypes/../defTypes/TutorialStepDef.hx"
					{
						#line 155 "src/evtedor/slapi/defTypes/../defTypes/TutorialStepDef.hx"
						// startConditions is converted the same way as completeConditions, into
						// its own separate array.
						global::haxe.root.Array this12 = ((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(value, "startConditions", 1702036858, true)) );
						#line 155 "src/evtedor/slapi/defTypes/../defTypes/TutorialStepDef.hx"
						string[] this11 = new string[this12.length];
						{
							#line 155 "src/evtedor/slapi/defTypes/../defTypes/TutorialStepDef.hx"
							int _g5 = 0;
							#line 155 "src/evtedor/slapi/defTypes/../defTypes/TutorialStepDef.hx"
							while (( _g5 < this12.length )) {
								
								#line 155 "src/evtedor/slapi/defTypes/../defTypes/TutorialStepDef.hx"
								object _el5 = this12.__get(_g5);
								
								#line 155 "src/evtedor/slapi/defTypes/../defTypes/TutorialStepDef.hx"
								this11[_g5] = global::haxe.lang.Runtime.toString(_el5);
								
								#line 155 "src/evtedor/slapi/defTypes/../defTypes/TutorialStepDef.hx"
								_g5 = ( _g5 + 1 );
								
							}
							
						}
						
						#line 155 "src/evtedor/slapi/defTypes/../defTypes/TutorialStepDef.hx"
						this._startConditions = this11;
						
					}
					
				}
				
			}
			
			{
				{
					#line 156 "src/evtedor/slapi/defTypes/../defTypes/TutorialStepDef.hx"
					{
						#line 156 "src/evtedor/slapi/defTypes/../defTypes/TutorialStepDef.hx"
						// startTriggerType is the last field set. Any exception in an earlier step
						// ends construction before this point.
						global::haxe.root.Array this14 = ((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(value, "startTriggerType", 100403920, true)) );
						#line 156 "src/evtedor/slapi/defTypes/../defTypes/TutorialStepDef.hx"
						string[] this13 = new string[this14.length];
						{
							#line 156 "src/evtedor/slapi/defTypes/../defTypes/TutorialStepDef.hx"
							int _g6 = 0;
							#line 156 "src/evtedor/slapi/defTypes/../defTypes/TutorialStepDef.hx"
							while (( _g6 < this14.length )) {
								
								#line 156 "src/evtedor/slapi/defTypes/../defTypes/TutorialStepDef.hx"
								object _el6 = this14.__get(_g6);
								
								#line 156 "src/evtedor/slapi/defTypes/../defTypes/TutorialStepDef.hx"
								this13[_g6] = global::haxe.lang.Runtime.toString(_el6);
								
								#line 156 "src/evtedor/slapi/defTypes/../defTypes/TutorialStepDef.hx"
								_g6 = ( _g6 + 1 );
								
							}
							
						}
						
						#line 156 "src/evtedor/slapi/defTypes/../defTypes/TutorialStepDef.hx"
						this._startTriggerType = this13;
						
					}
					
				}
				
			}
		}
		
		
		public string[] startTriggerType {
			get {
				return this._get_startTriggerType();
			}
		}
		
		
		public string[] startConditions {
			get {
				return this._get_startConditions();
			}
		}
		
		
		/// <summary>
		/// Returns the ActionDef array held by the record. Replacing an element through this
		/// reference changes what every reader of the record sees.
		/// </summary>
		public evtedor.slapi.defTypes.ActionDef[] startActions {
			get {
				return this._get_startActions();
			}
		}
		
		
		public bool showMaskImage {
			get {
				return this._get_showMaskImage();
			}
		}
		
		
		public string[] playerState {
			get {
				return this._get_playerState();
			}
		}
		
		
		/// <summary>
		/// Null when the input had no nextStepId key.
		/// </summary>
		public string nextStepId {
			get {
				return this._get_nextStepId();
			}
		}
		
		
		public string[] completeTriggerType {
			get {
				return this._get_completeTriggerType();
			}
		}
		
		
		public string[] completeConditions {
			get {
				return this._get_completeConditions();
			}
		}
		
		
		public evtedor.slapi.defTypes.ActionDef[] completeActions {
			get {
				return this._get_completeActions();
			}
		}
		
		
		public bool canTriggerByPrev {
			get {
				return this._get_canTriggerByPrev();
			}
		}
		
		
		public string baseId {
			get {
				return this._get_baseId();
			}
		}
		
		/// <summary>
		/// Backing fields, each set once by the constructor. _nextStepId is the one field the
		/// constructor may skip entirely.
		/// </summary>
		protected string _baseId;
		
		protected bool _canTriggerByPrev;
		
		protected evtedor.slapi.defTypes.ActionDef[] _completeActions;
		
		protected string[] _completeConditions;
		
		protected string[] _completeTriggerType;
		
		protected string _nextStepId;
		
		protected string[] _playerState;
		
		protected bool _showMaskImage;
		
		protected evtedor.slapi.defTypes.ActionDef[] _startActions;
		
		protected string[] _startConditions;
		
		protected string[] _startTriggerType;
		
		
		#line 1 "src/evtedor/slapi/defTypes/../defTypes/TutorialStepDef.hx"
		/// <summary>
		/// The getters return the fields directly, with no copying or extra work, so repeated reads
		/// give the same string or array instance.
		/// </summary>
		protected string _get_baseId() {
			#line 1 "src/evtedor/slapi/defTypes/../defTypes/TutorialStepDef.hx"
			return this._baseId;
			
		}
		
		
		#line 2 "src/evtedor/slapi/defTypes/../defTypes/TutorialStepDef.hx"
		protected bool _get_canTriggerByPrev() {
			#line 2 "src/evtedor/slapi/defTypes/../defTypes/TutorialStepDef.hx"
			return this._canTriggerByPrev;
			
		}
		
		
		#line 3 "src/evtedor/slapi/defTypes/../defTypes/TutorialStepDef.hx"
		protected global::evtedor.slapi.defTypes.ActionDef[] _get_completeActions() {
			#line 3 "src/evtedor/slapi/defTypes/../defTypes/TutorialStepDef.hx"
			return this._completeActions;
			
		}
		
		
		#line 4 "src/evtedor/slapi/defTypes/../defTypes/TutorialStepDef.hx"
		protected string[] _get_completeConditions() {
			#line 4 "src/evtedor/slapi/defTypes/../defTypes/TutorialStepDef.hx"
			return this._completeConditions;
			
		}
		
		
		#line 5 "src/evtedor/slapi/defTypes/../defTypes/TutorialStepDef.hx"
		protected string[] _get_completeTriggerType() {
			#line 5 "src/evtedor/slapi/defTypes/../defTypes/TutorialStepDef.hx"
			return this._completeTriggerType;
			
		}
		
		
		#line 6 "src/evtedor/slapi/defTypes/../defTypes/TutorialStepDef.hx"
		protected string _get_nextStepId() {
			#line 6 "src/evtedor/slapi/defTypes/../defTypes/TutorialStepDef.hx"
			return this._nextStepId;
			
		}
		
		
		#line 7 "src/evtedor/slapi/defTypes/../defTypes/TutorialStepDef.hx"
		protected string[] _get_playerState() {
			#line 7 "src/evtedor/slapi/defTypes/../defTypes/TutorialStepDef.hx"
			return this._playerState;
			
		}
		
		
		#line 8 "src/evtedor/slapi/defTypes/../defTypes/TutorialStepDef.hx"
		protected bool _get_showMaskImage() {
			#line 8 "src/evtedor/slapi/defTypes/../defTypes/TutorialStepDef.hx"
			return this._showMaskImage;
			
		}
		
		
		#line 9 "src/evtedor/slapi/defTypes/../defTypes/TutorialStepDef.hx"
		protected global::evtedor.slapi.defTypes.ActionDef[] _get_startActions() {
			#line 9 "src/evtedor/slapi/defTypes/../defTypes/TutorialStepDef.hx"
			return this._startActions;
			
		}
		
		
		#line 10 "src/evtedor/slapi/defTypes/../defTypes/TutorialStepDef.hx"
		protected string[] _get_startConditions() {
			#line 10 "src/evtedor/slapi/defTypes/../defTypes/TutorialStepDef.hx"
			return this._startConditions;
			
		}
		
		
		#line 11 "src/evtedor/slapi/defTypes/../defTypes/TutorialStepDef.hx"
		protected string[] _get_startTriggerType() {
			#line 11 "src/evtedor/slapi/defTypes/../defTypes/TutorialStepDef.hx"
			return this._startTriggerType;
			
		}
		
	}
}
