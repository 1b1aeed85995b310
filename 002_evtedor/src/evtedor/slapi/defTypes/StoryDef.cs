/*
 * Reads a story entry from a dynamic object: two strings, characterName and sceneName, and lines,
 * a list turned into a string array. All three keys are read without a presence check. The
 * properties return the stored values through protected getters.
 */
using System;
using haxe.lang;
using evtedor.slapi.serialization;
namespace evtedor.slapi.defTypes {
	public class StoryDef {
		
		public StoryDef(object value) {
			{
				{
					#line 26 "src/evtedor/slapi/defTypes/StoryDef.hx"
					#line 26 "src/evtedor/slapi/defTypes/StoryDef.hx"
					this._characterName = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "characterName", 1105986196, true));
					
				}
				
			}
			
			{
				{
					#line 27 "src/evtedor/slapi/defTypes/StoryDef.hx"
					{
						#line 27 "src/evtedor/slapi/defTypes/StoryDef.hx"
						// lines must be a list: a null value makes the length access below throw
						// NullReferenceException. An empty list yields a zero-length array.
						global::haxe.root.Array this2 = ((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(value, "lines", 1963056639, true)) );
						#line 27 "src/evtedor/slapi/defTypes/StoryDef.hx"
						string[] this1 = new string[this2.length];
						{
							#line 27 "src/evtedor/slapi/defTypes/StoryDef.hx"
							int _g = 0;
							#line 27 "src/evtedor/slapi/defTypes/StoryDef.hx"
							while (( _g < this2.length )) {
								
								#line 27 "src/evtedor/slapi/defTypes/StoryDef.hx"
								object _el = this2.__get(_g);
								
								#line 27 "src/evtedor/slapi/defTypes/StoryDef.hx"
								// Each entry is passed through Runtime.toString and stored at the
								// same index, so the order matches the input list. For a list of 3
								// entries, slots 0, 1 and 2 are filled.
								this1[_g] = global::haxe.lang.Runtime.toString(_el);
								
								#line 27 "src/evtedor/slapi/defTypes/StoryDef.hx"
								_g = ( _g + 1 );
								
							}
							
						}
						
						#line 27 "src/evtedor/slapi/defTypes/StoryDef.hx"
						this._lines = this1;
						
					}
					
				}
				
			}
			
			#line 28 "src/evtedor/slapi/defTypes/StoryDef.hx"
			// sceneName is read last, as a string.
			this._sceneName = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "sceneName", 528420279, true));
		}
		
		
		public string sceneName {
			get {
				return this._get_sceneName();
			}
		}
		
		
		public string[] lines {
			get {
				return this._get_lines();
			}
		}
		
		
		public string characterName {
			get {
				return this._get_characterName();
			}
		}
		
		protected string _characterName;
		
		protected string[] _lines;
		
		protected string _sceneName;
		
		
		#line 24 "src/evtedor/slapi/defTypes/StoryDef.hx"
		protected string _get_characterName() {
			#line 24 "src/evtedor/slapi/defTypes/StoryDef.hx"
			return this._characterName;
			
		}
		
		
		#line 25 "src/evtedor/slapi/defTypes/StoryDef.hx"
		/// <summary>
		/// Returns the array held by the object, not a copy, so edits to its slots change this
		/// record.
		/// </summary>
		protected string[] _get_lines() {
			#line 25 "src/evtedor/slapi/defTypes/StoryDef.hx"
			return this._lines;
			
		}
		
		
		#line 26 "src/evtedor/slapi/defTypes/StoryDef.hx"
		protected string _get_sceneName() {
			#line 26 "src/evtedor/slapi/defTypes/StoryDef.hx"
			return this._sceneName;
			
		}
		
	}
}
