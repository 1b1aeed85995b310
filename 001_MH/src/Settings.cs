/*
 * Binds the sound, music and touch-sensitivity sliders to the audio levels and input sensitivity.
 * Each change is saved to PlayerPrefs, and the prefs are flushed when the panel is disabled.
 */
using MH;
using UnityDI;
using UnityEngine;
using UnityEngine.UI;

public class Settings : MonoBehaviour
{
    [Dependency]
    private GameInput _gameInput;

    [SerializeField]
    private Slider _soundSlider;
    [SerializeField]
    private Slider _musicSlider;
    [SerializeField]
    private Slider _sensitivitySlider;

    #region System
    private void Start()
    {
        // Injects _gameInput; this must run before the sensitivity slider reads from it.
        ContainerHolder.Container.BuildUp(this);
        // Initial values are set before listeners are added, so loading them does not re-save the
        // prefs.
        _soundSlider.value = MasterAudio.MasterVolumeLevel;
        _soundSlider.onValueChanged.AddListener(OnSoundVolumeChanged);
        _musicSlider.value = MasterAudio.PlaylistMasterVolume;
        _musicSlider.onValueChanged.AddListener(OnMusicVolumeChanged);
        // Range is set before the value, so Slider clamps a stored sensitivity below 0.2 up to
        // 0.2.
        _sensitivitySlider.minValue = 0.2f;
        _sensitivitySlider.maxValue = 1.0f;
        _sensitivitySlider.value = _gameInput.TouchSensivityX; // We have one setting for both axis
        _sensitivitySlider.onValueChanged.AddListener(OnSensitivityChanged);
    }
        
    private void OnSoundVolumeChanged(float value)
    {
        MasterAudio.MasterVolumeLevel = value;
        PlayerPrefs.SetFloat("MasterVolumeLevel", MasterAudio.MasterVolumeLevel);
    }

    private void OnMusicVolumeChanged(float value)
    {
        MasterAudio.PlaylistMasterVolume = value;
        PlayerPrefs.SetFloat("PlaylistMasterVolume", MasterAudio.PlaylistMasterVolume);
    }

    private void OnSensitivityChanged(float value)
    {
        // One slider drives both axes, saved under a single key.
        _gameInput.TouchSensivityX = value;
        _gameInput.TouchSensivityY = value;
        PlayerPrefs.SetFloat("TouchSensivity", _gameInput.TouchSensivityX);
    }

    private void OnDisable()
    {
        PlayerPrefs.Save();
    }
    #endregion
}
