/*
 * Chooses a graphics quality level from 0 (Low) to 2 (High) and applies it to shader LOD, lightmap
 * mode, Unity's quality settings, camera rendering paths and scene objects, then saves it to
 * PlayerPrefs. Awake calls Setup, which reuses the saved level or else detects one from the
 * hardware. SetQuality then indexes the three serialized arrays with that level, so the arrays,
 * the Quality enum and the project's quality-level list must all keep the same order. After a
 * scene load, only the particle and lens flare switching is run again, for the new scene's
 * objects.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace MH
{
    public class QualityManager : MonoBehaviour
    {
        /// <summary>
        /// Once this PlayerPrefs key exists, Setup() takes the saved level and skips hardware
        /// detection, so the last level applied wins on the next launch.
        /// </summary>
        public const string QUALITY_KEY = "quality_key";                

        public static QualityManager instance;

        [SerializeField]
        int[] LodValues = new int[] { 100, 200, 300 };
        [SerializeField]
        LightmapsMode[] LightmapsModes = { LightmapsMode.NonDirectional,
                                            LightmapsMode.SeparateDirectional,
                                            LightmapsMode.SeparateDirectional };
        [SerializeField]
        RenderingPath[] RenderingPathes = { RenderingPath.VertexLit,
                                            RenderingPath.VertexLit,
                                            RenderingPath.Forward };
        public int QualityLevel { get; private set; }

        readonly List<GameObject> disabledEffects = new List<GameObject>();

        void Awake()
        {
            if (instance == null)
            {
                instance = this;
            }
            else
            {
                Destroy(gameObject);
            }
            DontDestroyOnLoad(gameObject);
            Setup();
        }
        /// <summary>
        /// Objects in a newly loaded scene did not exist when SetQuality ran, so particle systems
        /// and lens flares are switched here: off at Low, on at Medium or High.
        /// </summary>
        void OnLevelWasLoaded(int levelId)
        {
            var systems = FindObjectsOfType<ParticleSystem>();
            var flares = FindObjectsOfType<LensFlare>();

            foreach (var system in systems)
            {
                SetEffectActive(system.gameObject);
            }
            foreach (var flare in flares)
            {
                SetEffectActive(flare.gameObject);
            }
        }

        /// <summary>
        /// Detects a level from the hardware alone and ignores any saved choice. Example: shader
        /// level 30, 4 cores, 512 MB and an "OpenGL ES 3.0" version string pass the first check and
        /// return High, while the same device with 2 cores returns Low at once.
        /// </summary>
        public int GetQualityLevel()
        {
            if (SystemInfo.graphicsShaderLevel < 30 ||
                SystemInfo.processorCount < 4 ||
                SystemInfo.graphicsMemorySize < 144)
            {
                return (int)Quality.Low;

            }
            // The memory test here is always true after the check above, so only the graphics API
            // version string decides between Medium and High.
            if (SystemInfo.graphicsMemorySize >= 144 &&
                SystemInfo.graphicsDeviceVersion.Contains("OpenGL ES 2."))
            {
                return (int)Quality.Medium;

            }
            if (SystemInfo.graphicsMemorySize >= 144 &&
                SystemInfo.graphicsDeviceVersion.Contains("OpenGL ES 3."))
            {
                return (int)Quality.High;
            }

            Debug.LogWarning("Unsupported hardware configuration. Set Low Quality");
            return (int)Quality.Low;
        }        

        public void Setup()
        {
            var quality = 0;

            if (PlayerPrefs.HasKey(QUALITY_KEY))
            {
                quality = PlayerPrefs.GetInt(QUALITY_KEY);
            }
            else
            {
                quality = GetQualityLevel();
            }                       
            SetQuality(quality);
        }
        /// <summary>
        /// Applies a requested level only if it does not exceed the detected one. For example, a
        /// detected Medium (1) accepts 0 or 1 and silently ignores 2.
        /// </summary>
        public void Setup(int level)
        {
            var quality = GetQualityLevel();

            if (level <= quality)
            {
                SetQuality(level);
            }
        }
        /// <summary>
        /// quality must be 0, 1 or 2; any other value throws at the first array lookup, before any
        /// setting has changed.
        /// </summary>
        public void SetQuality(int quality)
        {            
            Shader.globalMaximumLOD = LodValues[quality];
            LightmapSettings.lightmapsMode = LightmapsModes[quality];

            if (QualitySettings.GetQualityLevel() != quality)
            {
                QualitySettings.SetQualityLevel(quality, true);
            }
                        
            QualityLevel = quality;

            var systems = FindObjectsOfType<ParticleSystem>();
            var flares = FindObjectsOfType<LensFlare>();
            var dependents = FindObjectsOfType<QualityDependent>();
            var cameras = FindObjectsOfType<Camera>();

            if (QualityLevel != (int)Quality.Low)
            {
                foreach (var effect in disabledEffects)
                {
                    if (effect != null) effect.SetActive(true);
                }
                disabledEffects.Clear();
            }
            foreach (var system in systems)
            {
                SetEffectActive(system.gameObject);
            }
            foreach (var flare in flares)
            {
                SetEffectActive(flare.gameObject);
            }
            foreach (var dependend in dependents)
            {
                dependend.Setup();
            }
            foreach (var cam in cameras)
            {
                cam.renderingPath = RenderingPathes[quality];
            }
            PlayerPrefs.SetInt(QUALITY_KEY, quality);
        }
        void SetEffectActive(GameObject effect)
        {
            bool active = QualityLevel != (int)Quality.Low;
            if (!active && effect.activeSelf) disabledEffects.Add(effect);
            effect.SetActive(active);
        }
        public RenderingPath RenderingPath { get { return RenderingPathes[QualityLevel]; } }
        public Quality CurrentQuality { get { return (Quality)QualityLevel; } }

        public enum Quality
        {
            Low,
            Medium,
            High,
        }
    }
}
