/*
 * Fills the inherited ModelViewer with monster previews. Init creates a ResourceQueue for the
 * given names, with InstantiateMonsters as its callback. Each delivered prefab is cloned, wrapped
 * in a pivot in the model row and stripped of gameplay behaviour. Scale and offset for each
 * monster come from the serialized list, matched by name prefix. OnLoaded fires once a batch is
 * placed, before InitModels picks the current model.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Serialization;

namespace MH
{
    public class MonsterViewerAchievements : ModelViewer
    {
        [Serializable]
        public class MonsterData
        {
            public string name;
            public float scale;
            public Vector3 offset;

            public MonsterData(string name, float scale, Vector3 offset)
            {
                this.name = name;
                this.scale = scale;
                this.offset = offset;
            }
        }

        private ResourceQueue<GameObject> _loader;

        private List<GameObject> _monsters = new List<GameObject>();

        [SerializeField, FormerlySerializedAs("MonsterDatas")]
        private List<MonsterData> _monstersData;

        public event Action OnLoaded = () => { };

        protected override void OnDestroy()
        {
            base.OnDestroy();
            ClearMonsters();
        }

        private void ClearMonsters()
        {
            // Unsubscribes before stopping, so InstantiateMonsters is detached from the queue it
            // was given. It then destroys the clones and resets IsInited.
            if (_loader != null)
            {
                _loader.Unsubscribe(InstantiateMonsters);
                _loader.StopAndUnload();
            }

            foreach (var monster in _monsters)
            {
                Destroy(monster);
            }
            _monsters.Clear();

            _isInited = false;
        }


        public void Init(List<string> models)
        {
            ContainerHolder.Container.BuildUp(this);
            // Clears any earlier load first, so calling Init again replaces the previous queue and
            // its clones.
            ClearMonsters();

            _loader = new ResourceQueue<GameObject>(models, InstantiateMonsters);

            _isInited = true;
        }

        private void InstantiateMonsters(IEnumerable<GameObject> monsters)
        {
            var x = 0;
            foreach (var monsterSource in monsters)
            {
                var monsterObject = (GameObject)Instantiate(monsterSource);
                // Removes the clone suffix so that the pivot created below gets the prefab's name.
                monsterObject.name = monsterObject.name.Replace("(Clone)", string.Empty);

                var monster = monsterObject.transform;
                var pivot = new GameObject(monsterObject.name).transform;
                var angles = monster.localEulerAngles;

                // First picks the first entry whose name is a prefix of the clone's name, so list
                // order decides between overlapping names. It throws when nothing matches.
                var monsterData = _monstersData.First(monsterData => monster.name.StartsWith(monsterData.name));
                // The monster gets a fixed local yaw inside its pivot, while drag rotation is
                // applied to the pivot stored in _models.
                angles.y = 135;

                pivot.parent = _modelsRoot;
                // Pivots sit 2 units apart, which lines up with the root slide only while
                // _cellSizeX keeps its default of 2.
                pivot.localPosition = new Vector3(x * 2, 0, 0);
                monster.parent = pivot;
                monster.localPosition = monsterData.offset;
                monster.localScale = Vector3.one * monsterData.scale;
                monster.localEulerAngles = angles;

                // The true argument in SetLayerRecursively makes the layer change reach inactive
                // children as well.
                SetLayerRecursively(pivot.gameObject, LayerMask.NameToLayer("WeaponPreview"));

                // Every behaviour is switched off so the preview only animates. Hit detectors and
                // attacks also have their objects deactivated, and vision-visibility components
                // have their renderer hidden.
                foreach (var mb in monsterObject.GetComponentsInChildHierarchy<MonoBehaviour>())
                {
                    mb.enabled = false;

                    if (mb is OrganElfVisionVisibility)
                    {
                        mb.renderer.enabled = false;
                    }
                    else if (mb is WeaponSystem.HitDetector)
                    {
                        mb.gameObject.SetActive(false);
                    }
                    else if(mb is MonsterAttack)
                    {
                        mb.gameObject.SetActive(false);
                    }
                }

                var anim = monsterObject.GetComponent<Animation>();
                // AlwaysAnimate keeps the clip playing even when culling would otherwise stop it.
                anim.cullingType = AnimationCullingType.AlwaysAnimate;
                anim.Play();

                monsterObject.GetComponent<CharacterEffectPlayer>().enabled = false;

                monsterObject.name = monsterData.name;
                _monsters.Add(monsterObject);
                _models.Add(pivot);

                ++x;
            }

            // Listeners run before InitModels, so at that moment _currModel may not yet point at a
            // loaded monster.
            OnLoaded();
            InitModels();
        }

        private bool _isInited;
        public bool IsInited
        {
            get { return _isInited; }
        }

        public static void SetLayerRecursively(GameObject go, int layerNumber)
        {
            if (go == null) return;
            foreach (var trans in go.GetComponentsInChildren<Transform>(true))
            {
                trans.gameObject.layer = layerNumber;
            }
        }
    }
}
