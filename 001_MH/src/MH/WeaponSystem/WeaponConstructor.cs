/*
 * Builds a weapon model from a skinned mesh prefab, or from the shop's mesh when a
 * WeaponShopConstructor sits on the parent outside the Location state. Construct instantiates the
 * model, moves everything under the parent to the WeaponIngame layer, turns off shadows, records
 * skinned renderers and picks mount points and upgrade parts by child name. ShowUpgrade then
 * chooses which level of each part is visible. One of the Unload methods releases the assets
 * afterwards, using a static count of live instances for each prefab name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evtedor;
using Evtedor.Configuration;
using UnityEngine;

namespace MH.WeaponSystem
{
	[Serializable]
	public class WeaponConstructor
	{
		private const string ShootPointName = "SHOOT";

		private const string WeaponMountName = "CAMERA_MOUNT";

		private const string RotationClipPointName = "ROTATE_MOUNT";

		private const string CameraAnimatorName = "Camera";

		private const string ProjectileName = "projectile";

		private const string ArrowName = "arrow";

		private const string UpgradePrefix = "upgrade";

		private const char UpgradeSeparator = '-';

		[SerializeField]
		private GameObject _weaponSkinMesh;

		[SerializeField]
		private RuntimeAnimatorController _animatorController;

		[HideInInspector]
		public GameObject Gloves;

		/// <summary>
		/// Shared by all constructors, so UnloadRemote clears shared meshes and materials only when
		/// the last instance of a prefab name is unloaded.
		/// </summary>
		private static Dictionary<string, int> _initedWeapons = new Dictionary<string, int>();

		private bool isWeaponShopModel;

		private List<UpgradeMesh> _upgrades = new List<UpgradeMesh>();

		private List<SkinnedMeshRenderer> _renderers = new List<SkinnedMeshRenderer>();

		private Dictionary<string, int> _upgradeLevel = new Dictionary<string, int>();

		public Transform MountPoint { get; private set; }

		public Transform CameraAnimator { get; private set; }

		public Transform ClipPoint { get; private set; }

		public Transform ShootPoint { get; private set; }

		public Transform MeleeTip { get; private set; }

		public GameObject Projectile { get; private set; }

		public int ProjectileLevel { get; private set; }

		public GameObject Construct(Transform parent)
		{
			if (GameStateManager.GameState != GameState.Location)
			{
				WeaponShopConstructor shopConstructor = parent.GetComponent<WeaponShopConstructor>();
				if (shopConstructor != null)
				{
					_weaponSkinMesh = shopConstructor.WeaponSkinMesh;
					isWeaponShopModel = true;
				}
			}
			GameObject weaponObject = (GameObject)UnityEngine.Object.Instantiate(_weaponSkinMesh);
			if (_initedWeapons.ContainsKey(_weaponSkinMesh.name))
			{
				_initedWeapons[_weaponSkinMesh.name]++;
			}
			else
			{
				_initedWeapons[_weaponSkinMesh.name] = 1;
			}
			if (Gloves != null)
			{
				SkinnedMeshCombiner.AddMesh(Gloves, weaponObject);
			}
			Transform weaponTransform = weaponObject.transform;
			int layer = LayerMask.NameToLayer("WeaponIngame");
			weaponTransform.gameObject.layer = layer;
			weaponTransform.SetParent(parent, false);
			// Walks the parent's whole hierarchy, the parent included, not only the new weapon.
			// Other children of the parent are therefore relayered as well, and their skinned
			// renderers are recorded.
			Transform[] componentsInChildren = weaponObject.transform.parent.GetComponentsInChildren<Transform>();
			foreach (Transform child in componentsInChildren)
			{
				child.gameObject.layer = layer;
				SkinnedMeshRenderer skinnedRenderer = child.GetComponent<SkinnedMeshRenderer>();
				if (skinnedRenderer != null)
				{
					skinnedRenderer.receiveShadows = false;
					skinnedRenderer.castShadows = false;
					VisibilityLayerDependent visibilityLayerDependent = child.gameObject.AddComponent<VisibilityLayerDependent>();
					visibilityLayerDependent.Layer = VisibilityLayer.Weapon;
					_renderers.Add(skinnedRenderer);
				}
				if (child.name == "SHOOT")
				{
					ShootPoint = child;
				}
				else if (child.name == "CAMERA_MOUNT")
				{
					MountPoint = child;
				}
				else if (child.name == "ROTATE_MOUNT")
				{
					ClipPoint = child;
				}
				else if (child.name == "Camera")
				{
					CameraAnimator = child;
				}
				else if (child.name == "projectile")
				{
					Projectile = child.gameObject;
				}
				else if (child.name.StartsWith("upgrade"))
				{
					ParseUpgrade(child.gameObject);
				}
			}
			// Shop models keep their own animator. In-game weapons get the controller,
			// always-animate culling, unscaled time so animation ignores Time.timeScale, and the
			// animation event dispatcher.
			if (!isWeaponShopModel)
			{
				Animator animator = weaponObject.GetComponent<Animator>();
				animator.runtimeAnimatorController = _animatorController;
				animator.cullingMode = AnimatorCullingMode.AlwaysAnimate;
				animator.updateMode = AnimatorUpdateMode.UnscaledTime;
				animator.CheckAddComponent<WeaponAnimEventDispatcher>();
			}
			return weaponObject;
		}

		public GameObject ShowUpgrade(string type, int level)
		{
			_upgradeLevel[type] = level;
			// Example: with parts at levels 0, 1 and 3 and a request for level 2, the walk
			// downward hides 3, shows 1 as the nearest lower level and hides 0. A request for 3
			// shows only 3.
			UpgradeMesh[] meshes = (from u in _upgrades
				where u.Type == type
				select u).OrderBy((UpgradeMesh u) => u.Level).ToArray();
			if (meshes.Length == 0)
			{
				return null;
			}
			GameObject result = null;
			bool found = false;
			for (int i = meshes.Length - 1; i >= 0; i--)
			{
				if (meshes[i].Level > level)
				{
					meshes[i].SetEnabled(false);
					continue;
				}
				if (meshes[i].Level == level)
				{
					meshes[i].SetEnabled(true);
					result = meshes[i].GameObject;
					found = true;
					if (IsProjectile(meshes[i].Type))
					{
						Projectile = meshes[i].GameObject;
						ProjectileLevel = level;
					}
					continue;
				}
				// When no part has the exact level, the highest lower level is shown in its place.
				// ProjectileLevel still records the requested level, not the one shown.
				if (!found)
				{
					meshes[i].SetEnabled(true);
					result = meshes[i].GameObject;
					found = true;
					if (IsProjectile(meshes[i].Type))
					{
						Projectile = meshes[i].GameObject;
						ProjectileLevel = level;
					}
				}
				else
				{
					meshes[i].SetEnabled(false);
				}
			}
			return result;
		}

		public void OnWeaponShow()
		{
			// updateWhenOffscreen lets a shown weapon keep skinning while it is offscreen.
			// OnWeaponHide turns this off again.
			for (int i = 0; i < _renderers.Count; i++)
			{
				_renderers[i].updateWhenOffscreen = true;
			}
		}

		public void OnWeaponHide()
		{
			for (int i = 0; i < _renderers.Count; i++)
			{
				_renderers[i].updateWhenOffscreen = false;
			}
		}

		public int GetUpgradeLevel(string type)
		{
			int value = 0;
			// Any type never passed to ShowUpgrade reports level 0.
			_upgradeLevel.TryGetValue(type, out value);
			return value;
		}

		private void ParseUpgrade(GameObject part)
		{
			try
			{
				string name = part.name;
				// Part names follow upgrade-type-level. For upgrade-barrel-2, typeStart is 8,
				// levelStart is 15, the type is barrel and the level is 2. Dashes inside the type
				// are kept, because only the first and last dashes are used. A name with fewer
				// than two dashes, or with a non-numeric level, throws and lands in the catch.
				int typeStart = name.IndexOf('-') + 1;
				int levelStart = name.LastIndexOf('-') + 1;
				string type = name.Substring(typeStart, levelStart - typeStart - 1);
				string levelText = name.Substring(levelStart, name.Length - levelStart);
				int level = int.Parse(levelText);
				UpgradeMesh upgradeMesh = new UpgradeMesh(type, level, part);
				// Level 0 is the base part and stays visible. Higher levels start hidden until
				// ShowUpgrade picks them.
				if (level > 0)
				{
					upgradeMesh.SetEnabled(false);
				}
				if (level == 0 && IsProjectile(type))
				{
					Projectile = part;
				}
				_upgrades.Add(upgradeMesh);
			}
			catch (Exception)
			{
				// A badly named part is hidden and logged, so it is never shown at any level.
				part.SetActive(false);
				Debug.LogError("Invalid submesh " + part.name + " in " + part.transform.parent.name);
			}
		}

		private bool IsProjectile(string type)
		{
			return type == "projectile" || type == "arrow";
		}

		public void MountProjectile(GameObject projectilePrefab)
		{
			// Needs ShootPoint from Construct. Every MeshRenderer of the projectile goes through
			// ParseUpgrade, so its objects must carry upgrade-type-level names or they are hidden
			// and logged.
			Projectile = GameObjectExtensions.Instantiate(projectilePrefab, ShootPoint.position, ShootPoint.rotation) as GameObject;
			Projectile.transform.parent = ShootPoint;
			if (GameStateManager.GameState != GameState.Location)
			{
				Projectile.SetLayerRecursively(LayerMask.NameToLayer("WeaponPreview"));
			}
			TrailRenderer[] componentsInChildren = Projectile.GetComponentsInChildren<TrailRenderer>();
			foreach (TrailRenderer trailRenderer in componentsInChildren)
			{
				trailRenderer.enabled = false;
			}
			MeshRenderer[] componentsInChildren2 = Projectile.GetComponentsInChildren<MeshRenderer>();
			foreach (MeshRenderer meshRenderer in componentsInChildren2)
			{
				ParseUpgrade(meshRenderer.gameObject);
				VisibilityLayerDependent visibilityLayerDependent = meshRenderer.gameObject.AddComponent<VisibilityLayerDependent>();
				visibilityLayerDependent.Layer = VisibilityLayer.Weapon;
			}
		}

		public void UnloadRemote()
		{
			if (Config.Instance.ResourceLoaderType != Elravan.Evtedor.Resources.ResourceLoaderType.Local)
			{
				// Only remotely loaded assets are reference counted. When the last instance of a
				// prefab name is unloaded, its shared materials and meshes are cleared.
				if (_initedWeapons.ContainsKey(_weaponSkinMesh.name))
				{
					_initedWeapons[_weaponSkinMesh.name]--;
				}
				if (_weaponSkinMesh != null && _initedWeapons.ContainsKey(_weaponSkinMesh.name) && _initedWeapons[_weaponSkinMesh.name] == 0)
				{
					_initedWeapons.Remove(_weaponSkinMesh.name);
					_weaponSkinMesh.gameObject.ClearSharedMaterials();
					_weaponSkinMesh.gameObject.ClearSharedMeshes();
				}
				if (_animatorController != null && !_initedWeapons.ContainsKey(_weaponSkinMesh.name))
				{
					// allowDestroyingAssets set to true removes the controller asset itself, and
					// this happens only when no live instance of the prefab name remains.
					UnityEngine.Object.DestroyImmediate(_animatorController, true);
				}
			}
			_upgrades.Clear();
			_renderers.Clear();
		}

		public void UnloadLocal()
		{
			foreach (SkinnedMeshRenderer renderer in _renderers)
			{
				Material[] sharedMaterials = renderer.sharedMaterials;
				foreach (Material material in sharedMaterials)
				{
					if (material == null)
					{
						continue;
					}
					// Materials with Unity's (Instance) suffix are runtime copies and are
					// destroyed. All others are loaded assets and are unloaded.
					if (material.name.EndsWith("(Instance)"))
					{
						UnityEngine.Object.Destroy(material);
					}
					else
					{
						Resources.UnloadAsset(material);
					}
				}
				if (renderer.sharedMesh != null)
				{
					Resources.UnloadAsset(renderer.sharedMesh);
				}
			}
			Resources.UnloadAsset(_animatorController);
			_upgrades.Clear();
			_renderers.Clear();
		}

		public List<SkinnedMeshRenderer> GetActiveMeshes()
		{
			// Filters on activeSelf, so a renderer whose own object is enabled counts even when
			// one of its parents is inactive.
			return _renderers.FindAll((SkinnedMeshRenderer mesh) => mesh.gameObject.activeSelf);
		}

		/// <summary>
		/// Pairs a parsed upgrade part's type and level with its GameObject. SetEnabled switches
		/// that object's active state.
		/// </summary>
		private class UpgradeMesh
		{
			public readonly string Type;

			public readonly int Level;

			private GameObject _go;

			public GameObject GameObject
			{
				get
				{
					return _go;
				}
			}

			public UpgradeMesh(string type, int level, GameObject go)
			{
				Type = type;
				Level = level;
				_go = go;
			}

			public void SetEnabled(bool isOn)
			{
				_go.SetActive(isOn);
			}
		}
	}
}
