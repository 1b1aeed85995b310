/*
 * Loads weapon prefabs into a shop preview and moves its camera between preset views for each
 * upgrade. LoadWeapon clears the old models and requests the bundle; the callback instantiates it
 * under the models root and puts it on the WeaponPreview layer. It then applies the base
 * parameters from defs and the player's owned upgrades, and re-centres the mesh on its skeleton
 * bounds. Marker children give per-view camera poses. Model loading and OnActiveWeaponChanged both
 * end in InitModels, which shows the selected weapon and jumps to the "whole" view. SetView
 * records camera endpoints that ShowStartView and ShowFullView later slide between.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using DG.Tweening;
using System.Collections;
using MH.WeaponSystem;
using Elravan.Resources;
using Elravan.SharedLogic;
using Evtedor.SharedLogic;
using UnityDI;
using GetAPI = evtedor.slapi.QueryAPI;
using DefData = evtedor.slapi.defTypes.DefData;
using GameData = evtedor.slapi.stateTypes.GameData;

namespace MH
{
	public class WeaponViewer : ModelViewer
	{
		private const string gloveMeshName = "glove_mesh";
		private const string projectileMeshName = "PROJECTILE";
		private const string projectileUpgradeName = "upgrade-projectile";

		private const float rotateToTargetSpeed	= 5f;
		private const float zoomToTargetSpeed	= 10f;
		private const float moveToTargetSpeed	= 3f;
		private const float cameraFovMltipler = 0.85f;

		/// <summary>
		/// Seconds for the ShowStartView and ShowFullView slides; the next constant is the SetView
		/// animation length.
		/// </summary>
		private const float cameraMoveTime = 0.75f;
		private const float cameraSetViewTime = 1.2f;

		[Dependency] private ISharedLogic								_sharedLogic;
		[Dependency] private CameraStack								_stack;

		/// <summary>
		/// Skinned meshes with these names are destroyed on load, so they are neither shown nor
		/// counted in the bounds.
		/// </summary>
		private readonly HashSet<string> ignoreList = new HashSet<string>
		{
			gloveMeshName, "Body002", "Hand_1", "Hand_2",
		};

		public static WeaponViewer Inst;
		public RuntimeAnimatorController GlowEffectAnimController;
		public RuntimeAnimatorController GradeEffectAnimController;
		public Shader GlowShader;
		public UnityEngine.ParticleSystem GradeParticlesPrefab;

		[HideInInspector]
		public bool ShowBuyEffect;
		
		public bool IsModelsLoaded { get; private set; }
		public bool useCameraView = true;

		/// <summary>
		/// Starts as an empty lambda so it can be invoked without a null check; it fires after
		/// every InstantiateWeapons batch.
		/// </summary>
		public System.Action OnModelsLoaded = () => { };


		private Vector3 _cameraStartPosition;
		private Vector3 _cameraEndPosition;
		/// <summary>
		/// Camera-local offset applied whenever the view is not full; the start and full positions
		/// differ by exactly this vector.
		/// </summary>
		[SerializeField] private Vector3 _viewWindowPosition;
		[SerializeField] private Vector3 _viewFullPosition;
		public Vector3 ViewWindowPosition { get { return _viewWindowPosition; } }
		
		private GameObject ActiveWeapon;
		private string activeWeaponId;

		private Dictionary<string, ModelData> modelsDict = new Dictionary<string, ModelData>();
		private ModelData _modelData;
				
	  private Tweener _modelViewerTweener;
		/// <summary>
		/// From/to pairs that SetView captures and ViewTweenSetter interpolates between.
		/// </summary>
		private Vector3 viewPosition1, viewCenter1;
		private float viewFov1;
		private Vector3 viewPosition2, viewRotation2, viewCenter2;
		private float viewFov2;
		/// <summary>
		/// Point the camera looks at; it starts at the models root and follows the view centres as
		/// they are interpolated.
		/// </summary>
		private Vector3 cameraViewCenter;
		private Tweener _materialTweener, _cameraTweener;

		public bool interactable = true;

		bool isFullView;
		/// <summary>
		/// Set in OnDestroy so a bundle callback that arrives afterwards returns at once in
		/// InstantiateWeapons.
		/// </summary>
		bool isUnloaded;

		GameObject glowEffectGo;
		GameObject gradeEffectGo;
		public int GradeParticlesCount = 80;

		public RenderTexture renderTexture;

		/// <summary>
		/// True creates a screen-sized ARGB32 target with a 32-bit depth buffer and solid-colour
		/// clears; false renders to the screen again with depth-only clears.
		/// </summary>
		public void SetRenderToTexture(bool on)
		{
			if (renderTexture != null)
			{
				_camera.targetTexture = null;
				renderTexture.Release();
				Destroy(renderTexture);
			}
			if (on)
			{
				renderTexture = new RenderTexture(Screen.width, Screen.height, 32, RenderTextureFormat.ARGB32);
				renderTexture.filterMode = FilterMode.Point;
				_camera.targetTexture = renderTexture;
				_camera.clearFlags = CameraClearFlags.SolidColor;
			}
			else
			{
				renderTexture = null;
				_camera.targetTexture = null;
				_camera.clearFlags = CameraClearFlags.Depth;
			}
		}

		/// <summary>
		/// BuildUp fills the [Dependency] fields. Lights are reparented under the camera so they
		/// move with it between views.
		/// </summary>
		void Awake()
		{
			Inst = this;

			ContainerHolder.Container.BuildUp( this );

			_camera.transform.localPosition = _cameraStartPosition;
			foreach (var light in GetComponentsInChildren<Light>())
			{
				light.transform.parent = _camera.transform;
			}

			cameraViewCenter = _modelsRoot.position;
		}
		protected override void Start()
		{
			base.Start();
		}

		/// <summary>
		/// The callback may run later; Clear runs first so only the new weapon remains.
		/// </summary>
		public void LoadWeapon( string bundleName )
		{
			Clear();
			ResourceStorage.Instance.TryGet<GameObject>( bundleName, bundle =>
			{
				OnWeaponLoaded( bundle, bundleName );
			} );
		}

		/// <summary>
		/// DestroyImmediate removes the objects at once, so models added afterwards never sit
		/// beside them.
		/// </summary>
		void Clear()
		{
			foreach (var go in _models)
			{
				DestroyImmediate(go.gameObject);
			}
			_models.Clear();
			modelsDict.Clear();
			IsModelsLoaded = false;
			Resources.UnloadUnusedAssets();
		}

		/// <summary>
		/// Every bundle name loaded, so OnDestroy can dispose the non-local ones.
		/// </summary>
		readonly List<string> modelsPrefabs = new List<string>();
		protected override void OnDestroy()
		{
		  base.OnDestroy();

			// Tweens are killed before the objects they drive are destroyed.
			KillTweens();

			isUnloaded = true;
			if (renderTexture != null) Destroy(renderTexture);
			Clear();
			foreach (var prefabName in modelsPrefabs)
			{
				if( !ResourceStorage.Instance.IsLocal( prefabName ) )
					ResourceStorage.Instance.Get<GameObject>( prefabName ).Dispose();
			}
			ResourceStorage.Instance.UnloadUnused();
			Resources.UnloadUnusedAssets();
			_stack.Pop();
		}

		void OnWeaponLoaded( GameObject weapon, string id )
		{
			if( !modelsPrefabs.Contains( id ) )
				modelsPrefabs.Add( id );

			InstantiateWeapons( new[] { weapon } );
		}

		/// <summary>
		/// Each prefab becomes an inactive parent under the models root; the parent, not the
		/// instance, is what _models holds and what gets activated.
		/// </summary>
		void InstantiateWeapons(IEnumerable<GameObject> weapons)
		{
			if (isUnloaded) return;
			if (weapons.Any() == false) return;

			var playerOwnedWeapons = _sharedLogic.Data.self.player.ownedWeapons;
			foreach (var weapon in weapons)
			{
				if (weapon == null) continue;
				
				var model = weapon.Instantiate( transform.position, transform.rotation );
				var weaponBase = model.GetComponentInChildren<WeaponBase>();
				
				// create parent object
				var parent = new GameObject( model.name );
				var modelData = new ModelData();
				
				// A weapon missing from defs is only logged and keeps its prefab parameters.
				if (!_sharedLogic.Defs.weapons.ContainsKey(weaponBase.Id))
				{
					Debug.LogError("Cannot find weapon " + weaponBase.Id + " base parameters");
				}
				else
				{
					weaponBase.SetParameters( _sharedLogic.Defs.weapons[weaponBase.Id] );
				}

				if (playerOwnedWeapons.ContainsKey(weaponBase.Id))
				{
					UpgradeSystem.ProcessStateUpgrades( _sharedLogic.Defs, weaponBase, playerOwnedWeapons[weaponBase.Id] );
				}

				SetLayerRecursively(model, LayerMask.NameToLayer("WeaponPreview"));
				
				parent.transform.parent = _modelsRoot;
				parent.transform.localPosition = Vector3.zero;
				parent.SetActive(false);
				model.transform.parent = parent.transform;
				model.transform.localPosition = Vector3.zero;
				_models.Add( parent.transform );
				// If an id appears twice, the first model's data is kept.
				if (!modelsDict.ContainsKey(weaponBase.Id)) modelsDict.Add(weaponBase.Id, modelData);

				// Every script except the effect mounter is disabled, so the preview runs none of
				// the weapon's own behaviour.
				foreach (var component in model.GetComponentsInChildHierarchy<MonoBehaviour>())
				{
					if (!(component is WeaponEffectMounter))
					{
						component.enabled = false;
					}
				}

				Transform rootModel = null;
				//find model. store view point for each upgrade
				for (var i = 0; i < model.transform.childCount; i++)
				{
					var child = model.transform.GetChild(i);
					if (child.name.StartsWith("view-"))
					{
						modelData.upgradeView.Add(child.name.Substring("view-".Length), child);
					}
					else if (child.name.StartsWith("center-"))
					{
						modelData.upgradeCenter.Add(child.name.Substring("center-".Length), child);
					}
					else 
					{
						rootModel = child;
						break;
					}
				}

				if (rootModel != null) rootModel.transform.localPosition = Vector3.zero;

				//try to get model bounds and skeleton
				var boundsCenter = new Bounds();
				Transform rootBone = null;
				if (rootModel != null)
				{
					var animator = rootModel.GetComponent<Animator>();
					if (animator != null) Destroy(animator);
					
					// The first eligible skinned renderer sets the root bone and the bounds, and
					// later ones are merged into them; projectile and arrow meshes are left out.
					for (int i = 0; i < rootModel.childCount; ++i)
					{
						var renderer = rootModel.GetChild(i).GetComponent<SkinnedMeshRenderer>();
						if (renderer != null)
						{
							if (ignoreList.Contains(renderer.name))
							{
								Destroy(renderer.gameObject); //remove bad models
							} 
							else if (renderer.name != projectileMeshName //workaround for monster spear
								&& !renderer.name.StartsWith(projectileUpgradeName) //hack for monster spear
								&& renderer.name != "arrow") //change model center position to skeleton root (if same)
							{
								if (rootBone == null)
								{
									rootBone = renderer.rootBone;
									boundsCenter = renderer.localBounds;
								}
								else
								{
									boundsCenter.Encapsulate(renderer.localBounds);
								}
							}
						}
						if (rootBone != null)
						{
							// Shifts rootModel by the negated root-bone offset, and the model by
							// the negated bounds centre turned through the bone's and rootModel's
							// rotations, so the mesh centre lands on the parent origin.
							var rootOffset = rootBone.position - rootModel.position;
							model.transform.localPosition = -rootModel.InverseTransformDirection(rootBone.TransformDirection(boundsCenter.center));
							rootModel.localPosition = -rootOffset;
						}
					}
				}

				// view options
				modelData.gameObject = parent;
				modelData.model = rootModel;
				modelData.rootBone = rootBone;
				modelData.bounds = boundsCenter;
			}

			IsModelsLoaded = true;

			OnModelsLoaded();

			// If a weapon was selected before loading finished, it is shown now.
			if (activeWeaponId != null) InitModels();
		}

		public bool IsLoaded(string id)
		{
			return IsModelsLoaded && modelsDict.ContainsKey(id);
		}

		/// <summary>
		/// Setting the same id does nothing; before loading ends only the id is stored, and
		/// InstantiateWeapons shows it later.
		/// </summary>
		public void OnActiveWeaponChanged(string weaponId)
		{
			if (weaponId == activeWeaponId) return;

			activeWeaponId = weaponId;

			if (IsModelsLoaded)
				InitModels();
		}

        protected override void InitModels()
        {
            base.InitModels();
            UpdateWeaponModel();
			SetView("whole", false);
        }

		/// <summary>
		/// Hides the previous weapon and shows the selected one, or the first model when none is
		/// selected. An unknown id gets an empty ModelData and leaves ActiveWeapon null, so SetView
		/// returns early.
		/// </summary>
		public void UpdateWeaponModel()
		{
			if (IsModelsLoaded == false) return;

			if (ActiveWeapon != null) ActiveWeapon.SetActive(false);

			ActiveWeapon = null;
			if (activeWeaponId != null)
			{
				if (IsLoaded(activeWeaponId))
				{
					_modelData = modelsDict[activeWeaponId];
					ActiveWeapon = _modelData.gameObject;
				}
				else
				{
					_modelData = new ModelData();
				}
			}
			else if (_models.Count > 0)
			{
				ActiveWeapon = _models[0].gameObject;
			}

			if (ActiveWeapon != null)
			{
				ActiveWeapon.SetActive(true);
				_currIndex = _models.IndexOf(ActiveWeapon.transform);
				if (_currIndex == -1)
				{
					Debug.LogError("Weapon " + ActiveWeapon + " not found!");
					_currIndex = 0;
				}
				_currModel = _models[_currIndex];


				var weaponBase = ActiveWeapon.GetComponentInChildren<WeaponBase>();
				var playerOwnedWeapons = _sharedLogic.Data.self.player.ownedWeapons;

				// Owned upgrades are applied again, so ownership changes made after loading appear
				// on the model.
				if (weaponBase != null &&
				    playerOwnedWeapons.ContainsKey(weaponBase.Id))
				{
					UpgradeSystem.ProcessStateUpgrades( _sharedLogic.Defs, weaponBase, playerOwnedWeapons[weaponBase.Id] );
				}

				var mounter = ActiveWeapon.GetComponentInChildren<WeaponEffectMounter>();
				if (mounter)
					mounter.UpdateEffects();
			}
		}

		/// <summary>
		/// Resets every upgrade type to level 0 through ShowCurrent, then shows the requested level
		/// with a glow. The final SetView kills ShowCurrent's "whole" tween, so the camera heads to
		/// this type's view.
		/// </summary>
		public void ShowUpgrade(string type, int level)
		{
            if (ActiveWeapon == null) return;
			KillTweens();
			ShowCurrent();
			var go = ActiveWeapon.GetComponentInChildren<WeaponBase>().ShowUpgrade(type, level);
			ShowGlowEffect( go );

			var mounter = ActiveWeapon.GetComponentInChildren<WeaponEffectMounter>();
			if (mounter)
				mounter.ShowEffect(type, level);
			SetView(type);
		}

		/// <summary>
		/// The glow is a clone of the changed part, kept at the same world pose under the same
		/// parent; each call replaces the previous clone.
		/// </summary>
		void ShowGlowEffect( GameObject updatedGo )
		{
			if (glowEffectGo != null) GameObject.Destroy( glowEffectGo );
			if (updatedGo == null) return;
			glowEffectGo = Instantiate( updatedGo ) as GameObject;
			glowEffectGo.transform.SetParent( updatedGo.transform.parent, true );

			var mat = glowEffectGo.AddComponent<WeaponGlowMaterialOffsert>();
			mat.EffectShader = GlowShader;

			var animator = glowEffectGo.AddComponent<Animator>();
			animator.runtimeAnimatorController = GlowEffectAnimController;
		}


		public void ShowGradeEffect(string upgradeType)
		{
			if (ActiveWeapon == null) return;
			var weaponBase = ActiveWeapon.GetComponentInChildren<WeaponBase>();
			var currentLevel = weaponBase.GetUpgradeLevel( upgradeType );
			var go = weaponBase.ShowUpgrade( upgradeType, currentLevel );
			ShowGradeEffect( go );
		}

		/// <summary>
		/// Like the glow, but the clone destroys itself after 2 seconds and animates even while
		/// culled.
		/// </summary>
		void ShowGradeEffect( GameObject updatedGo )
		{
			if (gradeEffectGo != null) GameObject.Destroy( gradeEffectGo );
			if (updatedGo == null) return;
			gradeEffectGo = Instantiate( updatedGo ) as GameObject;
			gradeEffectGo.transform.SetParent( updatedGo.transform.parent, true );

			var mat = gradeEffectGo.AddComponent<WeaponGlowMaterialOffsert>();
			mat.EffectShader = GlowShader;

			var animator = gradeEffectGo.AddComponent<Animator>();
			animator.runtimeAnimatorController = GradeEffectAnimController;
			animator.cullingMode = AnimatorCullingMode.AlwaysAnimate;
			Destroy( gradeEffectGo, 2f );
		}

		public void ShowCurrent()
		{
            if (ActiveWeapon == null) return;
			// Grouping by type resets each upgrade type once rather than once per def.
			foreach (var upgrade in _sharedLogic.Defs.weaponUpgrades.GroupBy(upgrade => upgrade.Value.type))
			{
				ActiveWeapon.GetComponentInChildren<WeaponBase>().ShowUpgrade(upgrade.Key, 0);
			}

			UpdateWeaponModel();

			SetView("whole");
		}

		/// <summary>
		/// Unknown view names fall back to "whole"; for example, SetView("barrel") with no
		/// "view-barrel" marker shows the whole-weapon view.
		/// </summary>
		public void SetView(string viewName, bool animated = true)
		{
			if (!_modelData.upgradeView.ContainsKey(viewName))
				viewName = "whole";

            if (ActiveWeapon == null) return;
			// The material tween is kept; only the camera tweens are stopped.
			KillTweens(false);

			// Clears the base class's orbit angles and spin, so the preset view is seen unrotated.
			_angleX = 0;
			_angleY = 0f;
            _speedX = 0f; 
			UpdateRotation();

			viewPosition1 = _camera.transform.position;

            if (!isFullView)
            {
                // The window offset is removed from the start pose because ViewTweenSetter adds it
                // back on every step.
                viewPosition1 -= _camera.transform.TransformVector(_viewWindowPosition);
            }

			viewCenter1 = cameraViewCenter;
			viewFov1 = _camera.fieldOfView;

			viewPosition2 = _modelData.upgradeView[viewName].position;
			viewRotation2 = _modelData.upgradeView[viewName].localEulerAngles;
			viewCenter2 = _modelData.upgradeCenter[viewName].position;
			// Each view marker carries a Camera whose field of view is the target FOV.
			viewFov2 = _modelData.upgradeView[viewName].GetComponent<Camera>().fieldOfView;


            if (animated)
            {
				// Tweens a value from 0 to 1 over 1.2 s with OutQuad easing, and ViewTweenSetter
				// maps it to the camera pose.
				_cameraTweener = DOTween.To(() => 0, ViewTweenSetter, 1f, cameraSetViewTime)
					.SetEase(Ease.OutQuad)
					.OnComplete(ViewSetComplited);     
            }
            else
            {
                ViewTweenSetter(1f);
                ViewSetComplited();
            }

			GetComponentInChildren<QuadFitter>().UpdateQuad();
		}

		/// <summary>
		/// At value 0.5 the FOV is halfway and the position and centre are half-slerped, since
		/// Slerp blends both direction and length. The preset's roll is copied straight to z after
		/// LookAt rather than blended.
		/// </summary>
		void ViewTweenSetter(float value)
        {
            if (_camera != null)
            {
                cameraViewCenter = Vector3.Slerp(viewCenter1, viewCenter2, value);
                _camera.fieldOfView = Mathf.Lerp(viewFov1, viewFov2, value);

                _camera.transform.position = Vector3.Slerp(viewPosition1, viewPosition2, value);
                _camera.transform.LookAt(cameraViewCenter);
                var angles = _camera.transform.localEulerAngles;
                angles.z = viewRotation2.z;
                _camera.transform.localEulerAngles = angles;

                if (!isFullView)
                {
                    _camera.transform.Translate(_viewWindowPosition);
                }
            }
        }

        /// <summary>
        /// Records both slide endpoints from the final pose: the start position includes the window
        /// offset and the full position leaves it out, whichever mode the camera is in now.
        /// </summary>
        void ViewSetComplited()
        {      
            if (isFullView)
            {
                _cameraStartPosition = _camera.transform.position + _camera.transform.TransformVector(_viewWindowPosition);
                _cameraEndPosition = _camera.transform.position;
            }
            else
            {
                _cameraStartPosition = _camera.transform.position;
                _cameraEndPosition = _camera.transform.position - _camera.transform.TransformVector(_viewWindowPosition);
            }
        }

		public WeaponBase GetWeapon()
		{
			if (ActiveWeapon == null) return null;
			return ActiveWeapon.GetComponentInChildren<WeaponBase>();
		}


		/// <summary>
		/// SetUpdate(true) runs the slide on unscaled time, so it still moves when Time.timeScale
		/// is 0.
		/// </summary>
		public void ShowStartView()
		{
			KillTweens();
			_modelViewerTweener = _camera.transform.DOMove( _cameraStartPosition, cameraMoveTime )
			                              .SetEase(Ease.InOutSine)
                                          .SetUpdate(true);
			isFullView = false;
		}

		public void ShowFullView()
		{
			KillTweens();
			_modelViewerTweener = _camera.transform.DOMove( _cameraEndPosition, cameraMoveTime )
			                              .SetEase(Ease.InOutSine)
                                          .SetUpdate(true);
			isFullView = true;
		}

		/// <summary>
		/// Passing false keeps the material tween and stops both camera tweens.
		/// </summary>
		void KillTweens(bool materialTweener = true)
		{  
			if (_materialTweener != null && materialTweener)
			{
				_materialTweener.Kill();
				_materialTweener = null;
			}

			if (_cameraTweener != null)
			{
				_cameraTweener.Kill();
				_cameraTweener = null;
			}

			if (_modelViewerTweener != null)
			{
				_modelViewerTweener.Kill();
				_modelViewerTweener = null;
			}
		}

		private class ModelData
		{
			public GameObject gameObject;
			public Transform rootBone;
			public Transform model;
			public Bounds bounds;
			public Dictionary<string, Transform> upgradeView = new Dictionary<string, Transform>();
			public Dictionary<string, Transform> upgradeCenter = new Dictionary<string, Transform>();
		}

		/// <summary>
		/// Passing true to GetComponentsInChildren includes inactive children, so hidden upgrade
		/// parts get the layer too.
		/// </summary>
		public static void SetLayerRecursively( GameObject go, int layerNumber )
		{
			if (go == null) return;
			foreach( Transform trans in go.GetComponentsInChildren<Transform>(true) )
			{
				trans.gameObject.layer = layerNumber;
			}
		}
    }
}
