/*
 * Converts one loosely typed definitions object into typed game definition data that is exposed
 * through getter-only properties. The constructor reads each top-level key of value in a fixed
 * sequence. Keyed sections are walked with Reflect.fields, and each entry is wrapped in its
 * definition class under its own name. playerLevelsTable is copied index by index into an array.
 * energy, commonVariables, monsterBodyPartValues and monsterExecutionDef are each wrapped as a
 * single object. Every result lands in a protected field, and each public property reaches it
 * through a protected _get_ method that returns the stored reference unchanged.
 */
using System.Collections.Generic;
using haxe.lang;
using evtedor.slapi.commonTypes;

namespace evtedor.slapi.defTypes
{
	/// <summary>
	/// Holds one parsed set of definitions. Nothing is read lazily: every section is converted
	/// once, inside the constructor, and later reads just hand back the stored objects.
	/// </summary>
	public class DefData
	{
		/// <summary>
		/// value must be an object that carries every key read below, because no key here is
		/// checked with hasField first, unlike the optional keys in HintDef. Sections are filled
		/// one after another. An exception in any one of them stops construction, and no DefData is
		/// returned. Such an exception can come from a bad cast, a nested constructor that fails,
		/// or a key added twice. Each nested definition constructor receives the raw entry object
		/// and parses it itself.
		/// </summary>
		public DefData(object value)
		{
			{
				// The temporary starts as null and only receives the finished map after the loop,
				// so _achievementLevels is never assigned a partly filled dictionary.
				Dictionary<string, AchievementLevelDef> __temp_tmp1 = default(Dictionary<string, AchievementLevelDef>);
				// The achievementLevels value is itself an object whose own field names become the
				// dictionary keys.
				object __temp_expr6 = Runtime.getField(value, "achievementLevels", 226455614, true);
				// The map is created before the loop, so a section object with no fields still
				// yields an empty dictionary rather than null.
				Dictionary< string, AchievementLevelDef > obj = new Dictionary<string, AchievementLevelDef>();
				int _g = 0;
				// Reflect.fields lists the names on the section object. For a section with entries
				// a and b it returns two names, and the loop below adds two dictionary entries
				// keyed a and b.
				haxe.root.Array fieldsArr = haxe.root.Reflect.fields(__temp_expr6);
				while (_g < fieldsArr.length)
				{
					// Field names come back untyped, so each one is converted to a string before
					// it is used as a key.
					string f = Runtime.toString(fieldsArr.__get(_g));
					++_g;
					// The raw entry for this name is passed to AchievementLevelDef to parse.
					// Dictionary.Add throws ArgumentException on a repeated key, so every key in
					// the finished map is unique.
					obj.Add(f, new AchievementLevelDef(haxe.root.Reflect.field(__temp_expr6, f)));
				}
				
				__temp_tmp1 =obj;
				this._achievementLevels = __temp_tmp1;
			}
			{
				// Same name-by-name conversion as the block above, applied to the achievements
				// section.
				Dictionary<string, AchievementDef> __temp_tmp3 = default(Dictionary<string, AchievementDef>);
				object __temp_expr8 = Runtime.getField(value, "achievements", 107716900, true);
				Dictionary< string, AchievementDef > obj1 = new Dictionary<string, AchievementDef>();
				int _g1 = 0;
				haxe.root.Array fieldsArr1 = haxe.root.Reflect.fields(__temp_expr8);
				while (_g1 < fieldsArr1.length)
				{
					string f1 = Runtime.toString(fieldsArr1.__get(_g1));
					++_g1;
					// Each achievement entry is parsed by AchievementDef and stored under the
					// field name it had in the source object.
					obj1.Add(f1, new AchievementDef(haxe.root.Reflect.field(__temp_expr8, f1)));
				}
				
				__temp_tmp3 =obj1;
				this._achievements = __temp_tmp3;
			}
			// commonVariables is one object, not a keyed section, so it is wrapped once instead of
			// being iterated.
			this._commonVariables = new CommonVariablesDef(Runtime.getField(value, "commonVariables", 1553125388, true));
			{
				Dictionary<string, ConsumableDef> __temp_tmp5 = default(Dictionary<string, ConsumableDef>);
				// The consumables section is converted into ConsumableDef entries keyed by their
				// source names.
				object __temp_expr10 = Runtime.getField(value, "consumables", 1021241968, true);
				Dictionary< string, ConsumableDef > obj2 = new Dictionary<string, ConsumableDef>();
				int _g2 = 0;
				haxe.root.Array fieldsArr2 = haxe.root.Reflect.fields(__temp_expr10);
				while (_g2 < fieldsArr2.length)
				{
					string f2 = Runtime.toString(fieldsArr2.__get(_g2));
					++_g2;
					obj2.Add(f2, new ConsumableDef(haxe.root.Reflect.field(__temp_expr10, f2)));
				}
				
				__temp_tmp5 =obj2;
				this._consumables = __temp_tmp5;
			}
			{
				Dictionary<string, ProductDef> __temp_tmp7 = default(Dictionary<string, ProductDef>);
				// dailyBonuses uses ProductDef, the same entry type as friendExchangeProducts,
				// offerProducts and tutorialProducts, so these four maps hold values of one type
				// under separate key sets.
				object __temp_expr12 = Runtime.getField(value, "dailyBonuses", 640674292, true);
				Dictionary< string, ProductDef > obj3 = new Dictionary<string, ProductDef>();
				int _g3 = 0;
				haxe.root.Array fieldsArr3 = haxe.root.Reflect.fields(__temp_expr12);
				while (_g3 < fieldsArr3.length)
				{
					string f3 = Runtime.toString(fieldsArr3.__get(_g3));
					++_g3;
					obj3.Add(f3, new ProductDef(haxe.root.Reflect.field(__temp_expr12, f3)));
				}
				
				__temp_tmp7 =obj3;
				this._dailyBonuses = __temp_tmp7;
			}
			// The energy section is a single object, parsed by EnergyDef into its three numeric
			// settings.
			this._energy = new EnergyDef(Runtime.getField(value, "energy", 2067310792, true));
			{
				Dictionary<string, ProductDef> __temp_tmp9 = default(Dictionary<string, ProductDef>);
				// friendExchangeProducts is built exactly like dailyBonuses, into a separate
				// ProductDef map.
				object __temp_expr14 = Runtime.getField(value, "friendExchangeProducts", 239011365, true);
				Dictionary< string, ProductDef > obj4 = new Dictionary<string, ProductDef>();
				int _g4 = 0;
				haxe.root.Array fieldsArr4 = haxe.root.Reflect.fields(__temp_expr14);
				while (_g4 < fieldsArr4.length)
				{
					string f4 = Runtime.toString(fieldsArr4.__get(_g4));
					++_g4;
					obj4.Add(f4, new ProductDef(haxe.root.Reflect.field(__temp_expr14, f4)));
				}
				
				__temp_tmp9 =obj4;
				this._friendExchangeProducts = __temp_tmp9;
			}
			{
				Dictionary<string, HintDef> __temp_tmp11 = default(Dictionary<string, HintDef>);
				// Each hint entry goes to HintDef, which reads some keys only when they are
				// present. An entry missing an optional key still parses, but an entry missing a
				// required key does not.
				object __temp_expr16 = Runtime.getField(value, "hints", 661100812, true);
				Dictionary< string, HintDef > obj5 = new Dictionary<string, HintDef>();
				int _g5 = 0;
				haxe.root.Array fieldsArr5 = haxe.root.Reflect.fields(__temp_expr16);
				while (_g5 < fieldsArr5.length)
				{
					string f5 = Runtime.toString(fieldsArr5.__get(_g5));
					++_g5;
					obj5.Add(f5, new HintDef(haxe.root.Reflect.field(__temp_expr16, f5)));
				}
				
				__temp_tmp11 =obj5;
				this._hints = __temp_tmp11;
			}
			{
				Dictionary<string, MissionPresetDef> __temp_tmp13 = default(Dictionary<string, MissionPresetDef>);
				// The missions section becomes MissionPresetDef values, keyed by the same names as
				// in the source object.
				object __temp_expr18 = Runtime.getField(value, "missions", 1621328551, true);
				Dictionary< string, MissionPresetDef > obj6 = new Dictionary<string, MissionPresetDef>();
				int _g6 = 0;
				haxe.root.Array fieldsArr6 = haxe.root.Reflect.fields(__temp_expr18);
				while (_g6 < fieldsArr6.length)
				{
					string f6 = Runtime.toString(fieldsArr6.__get(_g6));
					++_g6;
					obj6.Add(f6, new MissionPresetDef(haxe.root.Reflect.field(__temp_expr18, f6)));
				}
				
				__temp_tmp13 =obj6;
				this._missions = __temp_tmp13;
			}
			// monsterBodyPartValues and monsterExecutionDef are single objects, each wrapped
			// directly without a loop.
			this._monsterBodyPartValues = new MonsterBodyPartValues(Runtime.getField(value, "monsterBodyPartValues", 519131953, true));
			this._monsterExecutionDef = new MonsterExecutionDef(Runtime.getField(value, "monsterExecutionDef", 2057794631, true));
			{
				Dictionary<string, CharacterSoundPack> __temp_tmp15 = default(Dictionary<string, CharacterSoundPack>);
				// monsterSoundPacks entries are wrapped as CharacterSoundPack, one per field name.
				object __temp_expr20 = Runtime.getField(value, "monsterSoundPacks", 599292133, true);
				Dictionary< string, CharacterSoundPack > obj7 = new Dictionary<string, CharacterSoundPack>();
				int _g7 = 0;
				haxe.root.Array fieldsArr7 = haxe.root.Reflect.fields(__temp_expr20);
				while (_g7 < fieldsArr7.length)
				{
					string f7 = Runtime.toString(fieldsArr7.__get(_g7));
					++_g7;
					obj7.Add(f7, new CharacterSoundPack(haxe.root.Reflect.field(__temp_expr20, f7)));
				}
				
				__temp_tmp15 =obj7;
				this._monsterSoundPacks = __temp_tmp15;
			}
			{
				Dictionary<string, CharacterStatsDef> __temp_tmp17 = default(Dictionary<string, CharacterStatsDef>);
				// The monsters section is parsed into CharacterStatsDef values keyed by monster
				// name.
				object __temp_expr22 = Runtime.getField(value, "monsters", 1637434137, true);
				Dictionary< string, CharacterStatsDef > obj8 = new Dictionary<string, CharacterStatsDef>();
				int _g8 = 0;
				haxe.root.Array fieldsArr8 = haxe.root.Reflect.fields(__temp_expr22);
				while (_g8 < fieldsArr8.length)
				{
					string f8 = Runtime.toString(fieldsArr8.__get(_g8));
					++_g8;
					obj8.Add(f8, new CharacterStatsDef(haxe.root.Reflect.field(__temp_expr22, f8)));
				}
				
				__temp_tmp17 =obj8;
				this._monsters = __temp_tmp17;
			}
			{
				Dictionary<string, ConditionDef> __temp_tmp19 = default(Dictionary<string, ConditionDef>);
				// offerConditions and tutorialConditions both produce ConditionDef maps. They are
				// built from different keys and kept in separate dictionaries.
				object __temp_expr24 = Runtime.getField(value, "offerConditions", 1884750644, true);
				Dictionary< string, ConditionDef > obj9 = new Dictionary<string, ConditionDef>();
				int _g9 = 0;
				haxe.root.Array fieldsArr9 = haxe.root.Reflect.fields(__temp_expr24);
				while (_g9 < fieldsArr9.length)
				{
					string f9 = Runtime.toString(fieldsArr9.__get(_g9));
					++_g9;
					obj9.Add(f9, new ConditionDef(haxe.root.Reflect.field(__temp_expr24, f9)));
				}
				
				__temp_tmp19 =obj9;
				this._offerConditions = __temp_tmp19;
			}
			{
				Dictionary<string, ProductDef> __temp_tmp21 = default(Dictionary<string, ProductDef>);
				// offerProducts is another ProductDef map. It is kept apart from the other product
				// maps even though the entry type is the same.
				object __temp_expr26 = Runtime.getField(value, "offerProducts", 1038088224, true);
				Dictionary< string, ProductDef > obj10 = new Dictionary<string, ProductDef>();
				int _g10 = 0;
				haxe.root.Array fieldsArr10 = haxe.root.Reflect.fields(__temp_expr26);
				while (_g10 < fieldsArr10.length)
				{
					string f10 = Runtime.toString(fieldsArr10.__get(_g10));
					++_g10;
					obj10.Add(f10, new ProductDef(haxe.root.Reflect.field(__temp_expr26, f10)));
				}
				
				__temp_tmp21 =obj10;
				this._offerProducts = __temp_tmp21;
			}
			{
				Dictionary<string, DefData_OfferDef> __temp_tmp23 = default(Dictionary<string, DefData_OfferDef>);
				// The offers section is wrapped entry by entry as DefData_OfferDef.
				object __temp_expr28 = Runtime.getField(value, "offers", 1614086999, true);
				Dictionary< string, DefData_OfferDef > obj11 = new Dictionary<string, DefData_OfferDef>();
				int _g11 = 0;
				haxe.root.Array fieldsArr11 = haxe.root.Reflect.fields(__temp_expr28);
				while (_g11 < fieldsArr11.length)
				{
					string f11 = Runtime.toString(fieldsArr11.__get(_g11));
					++_g11;
					obj11.Add(f11, new DefData_OfferDef(haxe.root.Reflect.field(__temp_expr28, f11)));
				}
				
				__temp_tmp23 =obj11;
				this._offers = __temp_tmp23;
			}
			{
				Dictionary<string, PackDef> __temp_tmp25 = default(Dictionary<string, PackDef>);
				// packs entries become PackDef values under their source names.
				object __temp_expr30 = Runtime.getField(value, "packs", 1028269946, true);
				Dictionary< string, PackDef > obj12 = new Dictionary<string, PackDef>();
				int _g12 = 0;
				haxe.root.Array fieldsArr12 = haxe.root.Reflect.fields(__temp_expr30);
				while (_g12 < fieldsArr12.length)
				{
					string f12 = Runtime.toString(fieldsArr12.__get(_g12));
					++_g12;
					obj12.Add(f12, new PackDef(haxe.root.Reflect.field(__temp_expr30, f12)));
				}
				
				__temp_tmp25 =obj12;
				this._packs = __temp_tmp25;
			}
			{
				Dictionary<string, PeriodCounterDef> __temp_tmp27 = default(Dictionary<string, PeriodCounterDef>);
				// periodCounters entries become PeriodCounterDef values under their source names.
				object __temp_expr32 = Runtime.getField(value, "periodCounters", 78050328, true);
				Dictionary< string, PeriodCounterDef > obj13 = new Dictionary<string, PeriodCounterDef>();
				int _g13 = 0;
				haxe.root.Array fieldsArr13 = haxe.root.Reflect.fields(__temp_expr32);
				while (_g13 < fieldsArr13.length)
				{
					string f13 = Runtime.toString(fieldsArr13.__get(_g13));
					++_g13;
					obj13.Add(f13, new PeriodCounterDef(haxe.root.Reflect.field(__temp_expr32, f13)));
				}
				
				__temp_tmp27 =obj13;
				this._periodCounters = __temp_tmp27;
			}
			{
				// Unlike the other sections, playerLevelsTable is a list whose positions matter,
				// so it becomes an array instead of a dictionary.
				PlayerLevelDef[] __temp_tmp29 = default(PlayerLevelDef[]);
				object __temp_expr34 = Runtime.getField(value, "playerLevelsTable", 640798014, true);
				// The cast throws InvalidCastException if the field holds anything other than an
				// array. A null value passes the cast and then fails on the length read.
				haxe.root.Array arr = (global::haxe.root.Array) __temp_expr34;
				int _g14 = arr.length;
				PlayerLevelDef[] newarr = new PlayerLevelDef[_g14];
				// The post-decrement visits indices from length-1 down to 0 and writes each
				// element back to the same index, so order is kept. With three levels the loop
				// visits 2, 1 and 0, and newarr[0] holds the first level. An empty list gives a
				// zero-length array and no iterations.
				while (_g14-- > 0)
				{
					newarr[_g14] = new PlayerLevelDef(arr.__get(_g14));
				}
				
				__temp_tmp29 =newarr;
				this._playerLevelsTable = __temp_tmp29;
			}
			{
				Dictionary<string, ProductValue> __temp_tmp31 = default(Dictionary<string, ProductValue>);
				// productValues entries are wrapped as ProductValue, keyed by product name.
				object __temp_expr36 = Runtime.getField(value, "productValues", 735671409, true);
				Dictionary< string, ProductValue > obj14 = new Dictionary<string, ProductValue>();
				int _g15 = 0;
				haxe.root.Array fieldsArr14 = haxe.root.Reflect.fields(__temp_expr36);
				while (_g15 < fieldsArr14.length)
				{
					string f14 = Runtime.toString(fieldsArr14.__get(_g15));
					++_g15;
					obj14.Add(f14, new ProductValue(haxe.root.Reflect.field(__temp_expr36, f14)));
				}
				
				__temp_tmp31 =obj14;
				this._productValues = __temp_tmp31;
			}
			{
				Dictionary<string, string> __temp_tmp33 = default(Dictionary<string, string>);
				// products is the one section whose values are not wrapped in a definition class.
				object __temp_expr38 = Runtime.getField(value, "products", 1307662948, true);
				Dictionary< string, string > obj15 = new Dictionary<string, string>();
				int _g16 = 0;
				haxe.root.Array fieldsArr15 = haxe.root.Reflect.fields(__temp_expr38);
				while (_g16 < fieldsArr15.length)
				{
					string f15 = Runtime.toString(fieldsArr15.__get(_g16));
					++_g16;
					// Each value is stored as its string form via Runtime.toString, so this map is
					// name to string rather than name to definition object.
					obj15.Add(f15, Runtime.toString(haxe.root.Reflect.field(__temp_expr38, f15)));
				}
				
				__temp_tmp33 =obj15;
				this._products = __temp_tmp33;
			}
			{
				Dictionary<string, RegionDef> __temp_tmp35 = default(Dictionary<string, RegionDef>);
				// regions entries become RegionDef values under their source names.
				object __temp_expr40 = Runtime.getField(value, "regions", 2057049343, true);
				Dictionary< string, RegionDef > obj16 = new Dictionary<string, RegionDef>();
				int _g17 = 0;
				haxe.root.Array fieldsArr16 = haxe.root.Reflect.fields(__temp_expr40);
				while (_g17 < fieldsArr16.length)
				{
					string f16 = Runtime.toString(fieldsArr16.__get(_g17));
					++_g17;
					obj16.Add(f16, new RegionDef(haxe.root.Reflect.field(__temp_expr40, f16)));
				}
				
				__temp_tmp35 =obj16;
				this._regions = __temp_tmp35;
			}
			{
				Dictionary<string, ResourceExchangeDef> __temp_tmp37 = default(Dictionary<string, ResourceExchangeDef>);
				// resourceExchanges entries become ResourceExchangeDef values under their source
				// names.
				object __temp_expr42 = Runtime.getField(value, "resourceExchanges", 266606146, true);
				Dictionary< string, ResourceExchangeDef > obj17 = new Dictionary<string, ResourceExchangeDef>();
				int _g18 = 0;
				haxe.root.Array fieldsArr17 = haxe.root.Reflect.fields(__temp_expr42);
				while (_g18 < fieldsArr17.length)
				{
					string f17 = Runtime.toString(fieldsArr17.__get(_g18));
					++_g18;
					obj17.Add(f17, new ResourceExchangeDef(haxe.root.Reflect.field(__temp_expr42, f17)));
				}
				
				__temp_tmp37 =obj17;
				this._resourceExchanges = __temp_tmp37;
			}
			{
				Dictionary<string, StoryDef> __temp_tmp39 = default(Dictionary<string, StoryDef>);
				// The stories section is converted into StoryDef entries.
				object __temp_expr44 = Runtime.getField(value, "stories", 1152315283, true);
				Dictionary< string, StoryDef > obj18 = new Dictionary<string, StoryDef>();
				int _g19 = 0;
				haxe.root.Array fieldsArr18 = haxe.root.Reflect.fields(__temp_expr44);
				while (_g19 < fieldsArr18.length)
				{
					string f18 = Runtime.toString(fieldsArr18.__get(_g19));
					++_g19;
					obj18.Add(f18, new StoryDef(haxe.root.Reflect.field(__temp_expr44, f18)));
				}
				
				__temp_tmp39 =obj18;
				this._stories = __temp_tmp39;
			}
			{
				Dictionary<string, ConditionDef> __temp_tmp41 = default(Dictionary<string, ConditionDef>);
				// tutorialConditions reuses ConditionDef, the same parser as offerConditions.
				object __temp_expr46 = Runtime.getField(value, "tutorialConditions", 1175323574, true);
				Dictionary< string, ConditionDef > obj19 = new Dictionary<string, ConditionDef>();
				int _g20 = 0;
				haxe.root.Array fieldsArr19 = haxe.root.Reflect.fields(__temp_expr46);
				while (_g20 < fieldsArr19.length)
				{
					string f19 = Runtime.toString(fieldsArr19.__get(_g20));
					++_g20;
					obj19.Add(f19, new ConditionDef(haxe.root.Reflect.field(__temp_expr46, f19)));
				}
				
				__temp_tmp41 =obj19;
				this._tutorialConditions = __temp_tmp41;
			}
			{
				Dictionary<string, ProductDef> __temp_tmp43 = default(Dictionary<string, ProductDef>);
				// tutorialProducts is the last of the four ProductDef maps.
				object __temp_expr48 = Runtime.getField(value, "tutorialProducts", 1912501282, true);
				Dictionary< string, ProductDef > obj20 = new Dictionary<string, ProductDef>();
				int _g21 = 0;
				haxe.root.Array fieldsArr20 = haxe.root.Reflect.fields(__temp_expr48);
				while (_g21 < fieldsArr20.length)
				{
					string f20 = Runtime.toString(fieldsArr20.__get(_g21));
					++_g21;
					obj20.Add(f20, new ProductDef(haxe.root.Reflect.field(__temp_expr48, f20)));
				}
				
				__temp_tmp43 =obj20;
				this._tutorialProducts = __temp_tmp43;
			}
			{
				Dictionary<string, TutorialStepDef> __temp_tmp45 = default(Dictionary<string, TutorialStepDef>);
				// tutorials entries are parsed as TutorialStepDef, one per source name.
				object __temp_expr50 = Runtime.getField(value, "tutorials", 1546132245, true);
				Dictionary< string, TutorialStepDef > obj21 = new Dictionary<string, TutorialStepDef>();
				int _g22 = 0;
				haxe.root.Array fieldsArr21 = haxe.root.Reflect.fields(__temp_expr50);
				while (_g22 < fieldsArr21.length)
				{
					string f21 = Runtime.toString(fieldsArr21.__get(_g22));
					++_g22;
					obj21.Add(f21, new TutorialStepDef(haxe.root.Reflect.field(__temp_expr50, f21)));
				}
				
				__temp_tmp45 =obj21;
				this._tutorials = __temp_tmp45;
			}
			{
				Dictionary<string, WeaponUpgrade> __temp_tmp47 = default(Dictionary<string, WeaponUpgrade>);
				// weaponUpgrades entries are parsed as WeaponUpgrade, keyed independently of the
				// weapons map built next.
				object __temp_expr52 = Runtime.getField(value, "weaponUpgrades", 341697363, true);
				Dictionary< string, WeaponUpgrade > obj22 = new Dictionary<string, WeaponUpgrade>();
				int _g23 = 0;
				haxe.root.Array fieldsArr22 = haxe.root.Reflect.fields(__temp_expr52);
				while (_g23 < fieldsArr22.length)
				{
					string f22 = Runtime.toString(fieldsArr22.__get(_g23));
					++_g23;
					obj22.Add(f22, new WeaponUpgrade(haxe.root.Reflect.field(__temp_expr52, f22)));
				}
				
				__temp_tmp47 =obj22;
				this._weaponUpgrades = __temp_tmp47;
			}
			{
				Dictionary<string, WeaponDef> __temp_tmp49 = default(Dictionary<string, WeaponDef>);
				// weapons is the final section read. Any failure here still discards every section
				// built before it, because the constructor never completes.
				object __temp_expr54 = Runtime.getField(value, "weapons", 1522559511, true);
				Dictionary< string, WeaponDef > obj23 = new Dictionary<string, WeaponDef>();
				int _g24 = 0;
				haxe.root.Array fieldsArr23 = haxe.root.Reflect.fields(__temp_expr54);
				while (_g24 < fieldsArr23.length)
				{
					string f23 = Runtime.toString(fieldsArr23.__get(_g24));
					++_g24;
					obj23.Add(f23, new WeaponDef(haxe.root.Reflect.field(__temp_expr54, f23)));
				}
				
				__temp_tmp49 =obj23;
				this._weapons = __temp_tmp49;
			}
		}
		
		
		#region weapons
		/// <summary>
		/// Getter-only view of the weapons map. Like every property in this class, it goes through
		/// its matching _get_ method.
		/// </summary>
		public Dictionary< string, WeaponDef > weapons
		{
			get { return _get_weapons(); }
		}
		#endregion
		
		
		/// <summary>
		/// Backing fields for all sections. Each is assigned once in the constructor and never
		/// reassigned by this class. Because they are protected, subclasses can read or replace
		/// them.
		/// </summary>
		protected Dictionary< string, WeaponDef > _weapons;
		protected Dictionary< string, WeaponUpgrade > _weaponUpgrades;
		protected Dictionary<string, TutorialStepDef> _tutorials;
		protected Dictionary<string, ProductDef> _tutorialProducts;
		protected Dictionary<string, ConditionDef> _tutorialConditions;
		protected Dictionary<string, StoryDef> _stories;
		protected Dictionary<string, ResourceExchangeDef> _resourceExchanges;
		protected Dictionary<string, RegionDef> _regions;
		/// <summary>
		/// The only section map whose values are plain strings.
		/// </summary>
		protected Dictionary<string, string> _products;
		protected Dictionary<string, ProductValue> _productValues;
		/// <summary>
		/// The only section stored as an array, which keeps the source list order.
		/// </summary>
		protected PlayerLevelDef[] _playerLevelsTable;
		protected Dictionary<string, PeriodCounterDef> _periodCounters;
		protected Dictionary<string, PackDef> _packs;
		protected Dictionary<string, DefData_OfferDef> _offers;
		protected Dictionary<string, ProductDef> _offerProducts;
		protected Dictionary<string, ConditionDef> _offerConditions;
		protected Dictionary<string, CharacterStatsDef> _monsters;
		protected Dictionary<string, CharacterSoundPack> _monsterSoundPacks;
		protected MonsterExecutionDef _monsterExecutionDef;
		protected MonsterBodyPartValues _monsterBodyPartValues;
		protected Dictionary<string, MissionPresetDef> _missions;
		protected Dictionary<string, HintDef> _hints;
		protected Dictionary<string, ProductDef> _friendExchangeProducts;
		protected EnergyDef _energy;
		protected Dictionary<string, ProductDef> _dailyBonuses;
		protected Dictionary<string, ConsumableDef> _consumables;
		protected CommonVariablesDef _commonVariables;
		protected Dictionary<string, AchievementDef> _achievements;
		protected Dictionary<string, AchievementLevelDef> _achievementLevels;
		
		
		#region weapons
		/// <summary>
		/// Returns the stored reference itself, so a caller that adds or removes entries changes
		/// the map that every later reader sees. The method is not virtual, so a subclass can hide
		/// it but the weapons property still calls this version.
		/// </summary>
		protected Dictionary< string, WeaponDef > _get_weapons ()
		{
			return this._weapons;
		}
		#endregion
		
		
		#region weaponUpgrades
		/// <summary>
		/// Same getter pattern as weapons. The dictionary handed out is the instance built in the
		/// constructor.
		/// </summary>
		public Dictionary< string, WeaponUpgrade > weaponUpgrades
		{
			get { return _get_weaponUpgrades(); }
		}
		#endregion
		
		
		#region weaponUpgrades
		protected Dictionary< string, WeaponUpgrade > _get_weaponUpgrades ()
		{
			return this._weaponUpgrades;
		}
		#endregion
		
		
		#region tutorials
		public Dictionary< string, TutorialStepDef > tutorials
		{
			get { return _get_tutorials(); }
		}
		#endregion
		
		
		#region tutorials
		protected Dictionary<string, TutorialStepDef> _get_tutorials ()
		{
			return this._tutorials;
		}
		#endregion
		
		
		#region tutorialProducts
		public Dictionary< string, ProductDef > tutorialProducts
		{
			get { return _get_tutorialProducts(); }
		}
		#endregion
		
		
		#region tutorialProducts
		protected Dictionary<string, ProductDef> _get_tutorialProducts ()
		{
			return this._tutorialProducts;
		}
		#endregion
		
		
		#region tutorialConditions
		public Dictionary< string, ConditionDef > tutorialConditions
		{
			get { return _get_tutorialConditions(); }
		}
		#endregion
		
		
		#region tutorialConditions
		protected Dictionary<string, ConditionDef> _get_tutorialConditions ()
		{
			return this._tutorialConditions;
		}
		#endregion
		
		
		#region stories
		public Dictionary< string, StoryDef > stories
		{
			get { return _get_stories(); }
		}
		#endregion
		
		
		#region stories
		protected Dictionary<string, StoryDef> _get_stories ()
		{
			return this._stories;
		}
		#endregion
		
		
		#region resourceExchanges
		public Dictionary< string, ResourceExchangeDef > resourceExchanges
		{
			get { return _get_resourceExchanges(); }
		}
		#endregion
		
		
		#region resourceExchanges
		protected Dictionary<string, ResourceExchangeDef> _get_resourceExchanges ()
		{
			return this._resourceExchanges;
		}
		#endregion
		
		
		#region regions
		public Dictionary< string, RegionDef > regions
		{
			get { return _get_regions(); }
		}
		#endregion
		
		
		#region regions
		protected Dictionary<string, RegionDef> _get_regions ()
		{
			return this._regions;
		}
		#endregion
		
		
		#region products
		/// <summary>
		/// Values are raw strings produced by Runtime.toString, not definition objects.
		/// </summary>
		public Dictionary< string, string > products
		{
			get { return _get_products(); }
		}
		#endregion
		
		
		#region products
		protected Dictionary<string, string> _get_products ()
		{
			return this._products;
		}
		#endregion
		
		
		#region productValues
		public Dictionary< string, ProductValue > productValues
		{
			get { return _get_productValues(); }
		}
		#endregion
		
		
		#region productValues
		protected Dictionary<string, ProductValue> _get_productValues ()
		{
			return this._productValues;
		}
		#endregion
		
		
		#region playerLevelsTable
		/// <summary>
		/// Returns the array itself. A caller that writes to an element changes it for every
		/// reader, although the array length is fixed at construction.
		/// </summary>
		public PlayerLevelDef[] playerLevelsTable
		{
			get { return _get_playerLevelsTable(); }
		}
		#endregion
		
		
		#region playerLevelsTable
		protected PlayerLevelDef[] _get_playerLevelsTable ()
		{
			return this._playerLevelsTable;
		}
		#endregion
		
		
		#region periodCounters
		public Dictionary< string, PeriodCounterDef > periodCounters
		{
			get { return _get_periodCounters(); }
		}
		#endregion
		
		
		#region periodCounters
		protected Dictionary<string, PeriodCounterDef> _get_periodCounters ()
		{
			return this._periodCounters;
		}
		#endregion
		
		
		#region packs
		public Dictionary< string, PackDef > packs
		{
			get { return _get_packs(); }
		}
		#endregion
		
		
		#region packs
		protected Dictionary<string, PackDef> _get_packs ()
		{
			return this._packs;
		}
		#endregion
		
		
		#region offers
		public Dictionary< string, DefData_OfferDef > offers
		{
			get { return _get_offers(); }
		}
		#endregion
		
		
		#region offers
		protected Dictionary<string, DefData_OfferDef> _get_offers ()
		{
			return this._offers;
		}
		#endregion
		
		
		#region offerProducts
		public Dictionary< string, ProductDef > offerProducts
		{
			get { return _get_offerProducts(); }
		}
		#endregion
		
		
		#region offerProducts
		protected Dictionary<string, ProductDef> _get_offerProducts ()
		{
			return this._offerProducts;
		}
		#endregion
		
		
		#region offerConditions
		public Dictionary< string, ConditionDef > offerConditions
		{
			get { return _get_offerConditions(); }
		}
		#endregion
		
		
		#region offerConditions
		protected Dictionary<string, ConditionDef> _get_offerConditions ()
		{
			return this._offerConditions;
		}
		#endregion
		
		
		#region monsters
		public Dictionary< string, CharacterStatsDef > monsters
		{
			get { return _get_monsters(); }
		}
		#endregion
		
		
		#region monsters
		protected Dictionary<string, CharacterStatsDef> _get_monsters ()
		{
			return this._monsters;
		}
		#endregion
		
		
		#region monsterSoundPacks
		public Dictionary< string, CharacterSoundPack > monsterSoundPacks
		{
			get { return _get_monsterSoundPacks(); }
		}
		#endregion
		
		
		#region monsterSoundPacks
		protected Dictionary<string, CharacterSoundPack> _get_monsterSoundPacks ()
		{
			return this._monsterSoundPacks;
		}
		#endregion
		
		
		#region monsterExecutionDef
		/// <summary>
		/// Single object, not a map, parsed once from the monsterExecutionDef key.
		/// </summary>
		public MonsterExecutionDef monsterExecutionDef
		{
			get { return _get_monsterExecutionDef(); }
		}
		#endregion
		
		
		#region monsterExecutionDef
		protected MonsterExecutionDef _get_monsterExecutionDef ()
		{
			return this._monsterExecutionDef;
		}
		#endregion
		
		
		#region monsterBodyPartValues
		/// <summary>
		/// Single object, parsed once from the monsterBodyPartValues key.
		/// </summary>
		public MonsterBodyPartValues monsterBodyPartValues
		{
			get { return _get_monsterBodyPartValues(); }
		}
		#endregion
		
		
		#region monsterBodyPartValues
		protected MonsterBodyPartValues _get_monsterBodyPartValues ()
		{
			return this._monsterBodyPartValues;
		}
		#endregion
		
		
		#region missions
		public Dictionary< string, MissionPresetDef > missions
		{
			get { return _get_missions(); }
		}
		#endregion
		
		
		#region missions
		protected Dictionary<string, MissionPresetDef> _get_missions ()
		{
			return this._missions;
		}
		#endregion
		
		
		#region hints
		public Dictionary< string, HintDef > hints
		{
			get { return _get_hints(); }
		}
		#endregion
		
		
		#region hints
		protected Dictionary<string, HintDef> _get_hints ()
		{
			return this._hints;
		}
		#endregion
		
		
		#region friendExchangeProducts
		public Dictionary< string, ProductDef > friendExchangeProducts
		{
			get { return _get_friendExchangeProducts(); }
		}
		#endregion
		
		
		#region friendExchangeProducts
		protected Dictionary<string, ProductDef> _get_friendExchangeProducts ()
		{
			return this._friendExchangeProducts;
		}
		#endregion
		
		
		#region energy
		/// <summary>
		/// The one EnergyDef for this data set, shared by every caller that reads it.
		/// </summary>
		public EnergyDef energy
		{
			get { return _get_energy(); }
		}
		#endregion
		
		
		#region energy
		protected EnergyDef _get_energy ()
		{
			return this._energy;
		}
		#endregion
		
		
		#region dailyBonuses
		public Dictionary< string, ProductDef > dailyBonuses
		{
			get { return _get_dailyBonuses(); }
		}
		#endregion
		
		
		#region dailyBonuses
		protected Dictionary<string, ProductDef> _get_dailyBonuses ()
		{
			return this._dailyBonuses;
		}
		#endregion
		
		
		#region consumables
		public Dictionary< string, ConsumableDef > consumables
		{
			get { return _get_consumables(); }
		}
		#endregion
		
		
		#region consumables
		protected Dictionary<string, ConsumableDef> _get_consumables ()
		{
			return this._consumables;
		}
		#endregion
		
		
		#region commonVariables
		/// <summary>
		/// Single CommonVariablesDef built from the commonVariables key.
		/// </summary>
		public CommonVariablesDef commonVariables
		{
			get { return _get_commonVariables(); }
		}
		#endregion
		
		
		#region commonVariables
		protected CommonVariablesDef _get_commonVariables ()
		{
			return this._commonVariables;
		}
		#endregion
		
		
		#region achievements
		public Dictionary< string, AchievementDef > achievements
		{
			get { return _get_achievements(); }
		}
		#endregion
		
		
		#region achievements
		protected Dictionary<string, AchievementDef> _get_achievements ()
		{
			return this._achievements;
		}
		#endregion
		
		
		#region achievementLevels
		/// <summary>
		/// Built first in the constructor, but exposed through the same getter pattern as the rest.
		/// </summary>
		public Dictionary< string, AchievementLevelDef > achievementLevels
		{
			get { return _get_achievementLevels(); }
		}
		#endregion
		
		
		#region achievementLevels
		protected Dictionary<string, AchievementLevelDef> _get_achievementLevels ()
		{
			return this._achievementLevels;
		}
		#endregion
	}
}
