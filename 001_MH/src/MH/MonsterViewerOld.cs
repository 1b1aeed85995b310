/*
 * Loads a fixed list of monster prefabs by name into the ModelViewerOld browser. Start builds a
 * ResourceQueue over the hard-coded names, with InstantiateMonsters as its callback, then runs the
 * base Start. Each delivered prefab is cloned, scaled, offset and wrapped in a pivot. The pivot is
 * added to models before InitModels selects the current one.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace MH
{
    public class MonsterViewerOld : ModelViewerOld
    {
        class MonsterData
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
        /// <summary>
        /// Order matters because lookup takes the first prefix match. A clone named WerewolfGrey
        /// matches Werewolf first, which gives the same result only because the three werewolf
        /// entries hold the same scale and offset.
        /// </summary>
        private readonly List<MonsterData> _monstersData = new List<MonsterData>()
        {
            new MonsterData("Werewolf", 0.198f, new Vector3(0, -0.28f, 0)),
            new MonsterData("WerewolfGrey", 0.198f, new Vector3(0, -0.28f, 0)),
            new MonsterData("WerewolfRedBoss", 0.198f, new Vector3(0, -0.28f, 0)),

            new MonsterData("Troll", 0.109f, new Vector3(0, -0.29f, 0)),
            new MonsterData("Gargoyle", 0.243f, new Vector3(0, 0.025f, 0)),
            new MonsterData("Goblin", 0.3f, new Vector3(-0.075f, -0.11f, 0)),
            new MonsterData("Boar", 0.125f, new Vector3(-0.12f, -0.15f, 0.12f)),
            new MonsterData("Swamp", 0.17f, new Vector3(0, -0.2f, 0)),
            new MonsterData("Ghost", 0.17f, new Vector3(0, -0.0f, 0)),
            new MonsterData("Yeti", 0.1f, new Vector3(0, -0.2f, 0)),
        };

        protected override void Start()
        {
            ContainerHolder.Container.BuildUp(this);

            // The queue is built from the names in _monstersData before base.Start runs.
            _loader = new ResourceQueue<GameObject>(_monstersData.Select(monster => monster.name).ToList(), InstantiateMonsters);

            base.Start();
        }

        /// <summary>
        /// Only detaches the callback; the cloned monsters are not destroyed here.
        /// </summary>
        protected override void OnDestroy()
        {
            base.OnDestroy();
            if (_loader != null)
            {
                _loader.Unsubscribe(InstantiateMonsters);
            }
        }

        private void InstantiateMonsters(IEnumerable<GameObject> monsters)
        {
            var x = 0;
            foreach (var monsterSource in monsters)
            {
                var monsterObject = (GameObject)Instantiate(monsterSource);
                var monster = monsterObject.transform;
                // The pivot takes the clone's name, which here keeps Unity's (Clone) suffix.
                var pivot = new GameObject(monsterObject.name).transform;
                var angles = monster.localEulerAngles;

                var monsterData = _monstersData.First(monsterData => monster.name.StartsWith(monsterData.name));
                angles.y = 135;

                pivot.parent = _modelsRoot;
                // Two units per pivot, which matches the root slide while _cellSizeX is 2.
                pivot.localPosition = new Vector3(x * 2, 0, 0);
                monster.parent = pivot;
                monster.localPosition = monsterData.offset;
                monster.localScale = Vector3.one * monsterData.scale;
                monster.localEulerAngles = angles;

                SetLayerRecursively(pivot.gameObject, LayerMask.NameToLayer("WeaponPreview"));

                // Called without an argument, GetComponentsInChildren skips inactive objects, so
                // behaviours on inactive children stay as they are.
                foreach (var mb in monsterObject.GetComponentsInChildren<MonoBehaviour>())
                {
                    mb.enabled = false;
                    if (mb is OrganElfVisionVisibility)
                    {
                        mb.renderer.enabled = false;
                    }
                    if (mb is WeaponSystem.HitDetector)
                    {
                        mb.gameObject.SetActive(false);
                    }
                }

                // Keeps the Animator running when culling would otherwise pause it.
                monsterObject.GetComponent<Animator>().cullingMode = AnimatorCullingMode.AlwaysAnimate;

                // The viewer rotates this pivot, not the monster, so the monster keeps its yaw and
                // offset relative to the pivot.
                models.Add(pivot);

                ++x;
            }

            InitModels();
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
