// Stand-in for the Haxe C# runtime (haxe.lang.FieldLookup): the field-name hash and the table that
// turns a hash back into its name.
using System;
using System.Collections.Concurrent;
using System.Reflection;

namespace haxe.lang {
	/// <summary>
	/// Field names are hashed with h = (h * 223 + c) mod 2^31 over their UTF-16 code units. Every
	/// name set on an anonymous object is remembered; a hash that was never seen is looked for among
	/// the string literals and member names of the loaded game assemblies.
	/// </summary>
	public static class FieldLookup {
		// Names that the shared logic only ever writes as hashes: position infos, the command result,
		// the resource change stat record.
		static readonly string[] knownNames = {
			"className", "fileName", "methodName", "lineNumber", "customParams",
			"result", "changesDescription",
			"timezone", "distinct_id", "event_id", "change_type", "reason_type", "reason_subtype"
		};

		static readonly ConcurrentDictionary<int, string> names = new ConcurrentDictionary<int, string>();
		static readonly object scanLock = new object();
		static bool scanned;

		static FieldLookup() {
			foreach (string name in knownNames) {
				register(name, hash(name));
			}
		}

		public static int hash(string s) {
			int acc = 0;
			for (int i = 0; i < s.Length; i++) {
				acc = (int) (((long) acc * 223 + s[i]) % 0x80000000L);
			}
			return acc;
		}

		public static void register(string name, int hash) {
			if (name != null) {
				names.TryAdd(hash, name);
			}
		}

		public static string lookupHash(int hash) {
			string name;
			if (names.TryGetValue(hash, out name)) {
				return name;
			}
			scanAssemblies();
			if (names.TryGetValue(hash, out name)) {
				return name;
			}
			throw HaxeException.wrap("Field not found for hash " + hash);
		}

		/// <summary>
		/// Hashes every member name and every string literal (ldstr operands) of the non-system
		/// assemblies, once.
		/// </summary>
		static void scanAssemblies() {
			lock (scanLock) {
				if (scanned) {
					return;
				}
				scanned = true;
				const BindingFlags all = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly;
				foreach (Assembly asm in AppDomain.CurrentDomain.GetAssemblies()) {
					string an = asm.GetName().Name;
					if (asm.IsDynamic || an.StartsWith("System") || an.StartsWith("Microsoft") || an.StartsWith("xunit") || an == "mscorlib" || an == "netstandard") {
						continue;
					}
					Type[] types;
					try {
						types = asm.GetTypes();
					} catch (ReflectionTypeLoadException e) {
						types = e.Types;
					}
					foreach (Type t in types) {
						if (t == null) {
							continue;
						}
						foreach (MemberInfo m in t.GetMembers(all)) {
							register(m.Name, hash(m.Name));
							MethodBase mb = m as MethodBase;
							if (mb == null) {
								continue;
							}
							byte[] il;
							try {
								MethodBody body = mb.GetMethodBody();
								il = body == null ? null : body.GetILAsByteArray();
							} catch (Exception) {
								il = null;
							}
							if (il == null) {
								continue;
							}
							for (int i = 0; i + 4 < il.Length; i++) {
								if (il[i] == 0x72 && il[i + 4] == 0x70) {
									try {
										string literal = mb.Module.ResolveString(BitConverter.ToInt32(il, i + 1));
										register(literal, hash(literal));
									} catch (Exception) {
									}
								}
							}
						}
					}
				}
			}
		}
	}
}
