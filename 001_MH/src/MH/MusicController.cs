/*
 * Drives the music playlists and four game sound buses from the game state. Awake keeps this
 * object and the first playlist controller across scenes and restores the saved volumes. LateInit
 * waits until dependency injection can supply its references, then handles every location
 * initialization. Inside a location it subscribes to battle, bullet-time, mission and pause
 * events: bullet time lowers the music and the bus pitch, a mission result plays one sting and
 * fades everything out, and pause pauses the buses. isMissionResultPlayed and _busPitch are the
 * state these handlers share.
 */
using UnityEngine;
using System.Collections;
using UnityDI;
using DG.Tweening;
using System.Collections.Generic;
using Evtedor.Gui;

namespace MH
{
    public class MusicController : MonoBehaviour
    {
        private const float musicStartTime = 1f;
        private const float musicStopTime = 1f;

        [Dependency]
        BulletTimeCutscene _bulletTimeCutscene;
        [Dependency]
        GameController _gameController;
        [Dependency]
        MissionLogic _missionLogic;
        [Dependency]
        GuiManager _guiManager;
        [Dependency]
        GamePause _gamePause;

        /// <summary>
        /// These buses are faded, stopped, paused and pitch-shifted together; playlists are handled
        /// separately.
        /// </summary>
        readonly string[] gameBuses = { "Environment", "Ambient", "Exclamation", "FX" };

        bool isMissionResultPlayed = false;
        float _busPitch = 1f;
        Tween _busPitchTween;

        void Awake()
        {
            DontDestroyOnLoad(gameObject);
            DontDestroyOnLoad(PlaylistController.Instances[0].gameObject);

            StartCoroutine(LateInit());      
            MasterAudio.MasterVolumeLevel = PlayerPrefs.GetFloat("MasterVolumeLevel", 1f);
            MasterAudio.PlaylistMasterVolume = PlayerPrefs.GetFloat("PlaylistMasterVolume", 1f);
        }

        /// <summary>
        /// Polls once per frame until the container exists and BuildUp has filled _guiManager,
        /// which serves as the sign that injection worked; only then is OnLocationInitialized
        /// called.
        /// </summary>
        IEnumerator LateInit()
        {
            var ready = false;
            while (!ready)
            {
                yield return new WaitForEndOfFrame();
                if (ContainerHolder.Container != null)
                {
                    if(_guiManager == null)
                    {
                        ContainerHolder.Container.BuildUp(this);
                    }
                    if (_guiManager != null)
                    {
                        ready = true;
                    }
                    
                }            
            }

            Evtedor.GameStateManager.LocationInitialized += OnLocationInitialized;
            // The current scene was already initialized before the subscription, so it is handled
            // once here directly.
            OnLocationInitialized();
        }

        void OnDestroy()
        {
            // A reload of the main scene replaces this object; the new one subscribes on its own.
            Evtedor.GameStateManager.LocationInitialized -= OnLocationInitialized;
        }

        void OnLocationInitialized()
        {
            ContainerHolder.Container.BuildUp(this);

            // Restores the playlist and bus volumes that StopGameSound may have left at zero.
            StartGameSound();

            if (Evtedor.GameStateManager.GameState == Evtedor.GameState.Menu || Evtedor.GameStateManager.GameState == Evtedor.GameState.GlobalMap)
            {
                OnMainMenuStarted();
            }
            else if (Evtedor.GameStateManager.GameState == Evtedor.GameState.Location)
            {
                _gameController.OnFirstAggred += OnBattleStarted;
                _bulletTimeCutscene.OnSceneStarted += OnBulletTimeStarted;
                _bulletTimeCutscene.OnTargetDeath += OnMissionTargetDeath;
                _bulletTimeCutscene.OnSceneFinished += OnBulletTimeFinished;

                _missionLogic.OnMissionStateChanged += OnMissionStateChanged;
                _gamePause.OnPauseToggled += OnPauseToggled;

                // A mission that is already running when the location initializes raises no state
                // change, so its InProgress handling is replayed here.
                if (_missionLogic.State == MissionState.InProgress)
                {
                    OnMissionStateChanged(_missionLogic.State);
                }            
            }
        }
        void OnBulletTimeStarted()
        {        
            MasterAudio.FadeAllPlaylistsToVolume(0.25f, 4f);
            // The pitch target is the slow-motion scale plus 0.35, capped at 1: a scale of 0.2
            // gives 0.55, and a scale of 0.65 or more gives 1.
            _busPitch = Mathf.Min(BulletTime.BulletTimeScale + 0.35f, 1f);

            // The tween runs from 1 and ignores the time scale, so the ramp takes one real second
            // even in slow motion; _busPitch tracks each value for OnMissionTargetDeath.
            _busPitchTween = DOTween.To(() => 1f, value =>
            {
                _busPitch = value;
                foreach (var group in gameBuses)
                {
                    MasterAudio.ChangeBusPitch(group, value);
                }
            }, _busPitch, 1f)
            .SetUpdate(UpdateType.Normal, true);

        }
        void OnMissionTargetDeath()
        {
            _busPitchTween.Kill();
            // Starts from wherever the first ramp stopped and returns to 1 over two real seconds,
            // rising slowly at first; _busPitch is reset only at the end.
            DOTween.To (() => _busPitch, value =>
            {
                foreach (var group in gameBuses)
                {
                    MasterAudio.ChangeBusPitch(group, value);
                }
            }  , 1f, 2f)
            .SetEase(Ease.InCubic)
            .SetUpdate(UpdateType.Normal, true)
            .OnComplete(() => 
            {
                _busPitch = 1f;
            });
        }
        void OnBulletTimeFinished()
        {        
        }
        void OnMainMenuStarted()
        {
            PlayMainMenuTheme();
        }
        void OnBattleStarted()
        {
            MasterAudio.ChangePlaylistByName("Battle");
        }
        void OnMissionStateChanged(MissionState state)
        {
            switch (state)
            {
                case MissionState.Intro:
                    MasterAudio.FadeOutAllOfSound("Hunt_Loss", 0.2f);
                    PlayMainMenuTheme();
                    break;
                case MissionState.InProgress:
                    MasterAudio.PlaySound("Hunt_Begins");
                    PlayAmbient();
                    isMissionResultPlayed = false;
                    break;
                case MissionState.Win:          
                    PlayMissionWin();
                    break;
                case MissionState.Failed:
                    // A killed player gets only the death sound, a killed hostage plays the loss
                    // sting, and any other fail reason plays nothing.
                    if (_missionLogic.FailReason == MissionFailReason.PlayerKilled)
                    {
                        MasterAudio.PlaySound("player_death");
                    }
                    else if (_missionLogic.FailReason == MissionFailReason.HostageKilled)
                    {
                        PlayMissionLose();
                    }
                    break;
                case MissionState.Defeat:
                    PlayMissionLose();
                    break;
                case MissionState.Continue:
                    break;
            }
        }

        void PlayMainMenuTheme()
        {
            MasterAudio.ChangePlaylistByName("MainMenu");
        }
        void PlayAmbient()
        {
            // The playlist name is built from the mission's region, so a region value X needs a
            // playlist named Ambient_X.
            var currentLocation = _missionLogic.CurrentMissionDef.region;
            MasterAudio.ChangePlaylistByName("Ambient_" + currentLocation);
        }
        void PlayMissionWin()
        {
            // Only the first result of a mission plays and starts the fade-out; the InProgress
            // state clears the flag.
            if (!isMissionResultPlayed)
            {
                MasterAudio.PlaySound("Hunt_Victory");
                StartCoroutine(StopGameSound());
                isMissionResultPlayed = true;
            }
        }
        void PlayMissionLose()
        {
            if (!isMissionResultPlayed)
            {
                MasterAudio.PlaySound("Hunt_Loss");
                StartCoroutine(StopGameSound());
                isMissionResultPlayed = true;
            }
        }
        /// <summary>
        /// Fades playlists and buses to silence over one second, waits one scaled second, then
        /// stops them.
        /// </summary>
        IEnumerator StopGameSound()
        {
            MasterAudio.FadeAllPlaylistsToVolume(0f, 1f);
            foreach (var bus in gameBuses)
            {
                MasterAudio.FadeBusToVolume(bus, 0f, 1f);
            }
            yield return new WaitForSeconds(1f);
            // Playlists are stopped only if the game is still in a location, so a menu playlist
            // started during the wait keeps playing.
            if (Evtedor.GameStateManager.GameState == Evtedor.GameState.Location)
            {
                MasterAudio.StopAllPlaylists();
            }
            foreach (var bus in gameBuses)
            {
                MasterAudio.StopBus(bus);
            }
            MasterAudio.FadeOutAllOfSound("Hunt_Loss", 3f);
            MasterAudio.FadeOutAllOfSound("Hunt_Begins", 3f);
        }
        void StartGameSound()
        {
            MasterAudio.FadeAllPlaylistsToVolume(1f, 1f);
            foreach (var bus in gameBuses)
            {
                MasterAudio.FadeBusToVolume(bus, 1f, 1f);
            }
        }
        /// <summary>
        /// Only the buses pause; the playlists keep playing.
        /// </summary>
        void OnPauseToggled(bool isPaused)
        {
            if (isPaused)
            {
                foreach (var bus in gameBuses)
                {
                    MasterAudio.PauseBus(bus);
                }
            }
            else
            {
                foreach (var bus in gameBuses)
                {
                    MasterAudio.UnpauseBus(bus);
                }
            }
        }
    }
}
