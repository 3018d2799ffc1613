/*
 * Settings panel that first reads the current BGM and SFX mixer levels into its sliders. It then
 * forwards changes from the sliders, the resolution dropdown and the fullscreen toggle to
 * AudioController and Screen. Slider values are treated as linear 0 to 1 levels, and
 * AudioController converts them to decibels.
 */
using Beans.Audio;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Beans.GUI.Panels
{
    public class SettingsMenu : BasicPanel
    {
        public TMP_Dropdown Dropdown_Resolution;
        public Toggle Toggle_FullScreen;

        public Slider Slider_BGMVolume;
        public Slider Slider_SFXVolume;

        public Button Button_Back;

        // ---------------- Mono ---------------- //
        private void Start()
        {
            Dropdown_Resolution = transform.Find("Dropdown_Resolution").GetComponent<TMP_Dropdown>();
            Toggle_FullScreen = transform.Find("Toggle_FullScreen").GetComponent<Toggle>();
            Slider_BGMVolume = transform.Find("Slider_BGMVolume").GetComponent<Slider>();
            Slider_SFXVolume = transform.Find("Slider_SFXVolume").GetComponent<Slider>();
            Button_Back = transform.Find("Button_Back").GetComponent<Button>();

            // These values are set before the listeners are attached, so filling in the sliders
            // does not write back to the mixer.
            Slider_BGMVolume.value = AudioController.Instance.GetVolumePercentage("BGMVolume");
            Slider_SFXVolume.value = AudioController.Instance.GetVolumePercentage("SFXVolume");

            Dropdown_Resolution.onValueChanged.AddListener(OnResolutionChange);
            Toggle_FullScreen.onValueChanged.AddListener(OnFullScreenModeChange);
            Slider_BGMVolume.onValueChanged.AddListener(OnBGMVolumeChanged);
            Slider_SFXVolume.onValueChanged.AddListener(OnSFXVolumeChanged);

            Button_Back.onClick.AddListener(Close);
        }

        // ---------------- Event ---------------- //

        // Display Settings
        private void OnResolutionChange(int argv)
        {
            // Dropdown indexes 0, 1 and 2 map to 1280x720, 1920x1080 and 2560x1440, and any other
            // index falls back to 1280x720; each case uses the toggle's current fullscreen state.
            switch (argv)
            {
                case 0:
                    Screen.SetResolution(1280, 720, Toggle_FullScreen.isOn);
                    break;
                case 1:
                    Screen.SetResolution(1920, 1080, Toggle_FullScreen.isOn);
                    break;
                case 2:
                    Screen.SetResolution(2560, 1440, Toggle_FullScreen.isOn);
                    break;
                default:
                    Screen.SetResolution(1280, 720, Toggle_FullScreen.isOn);
                    break;
            }
        }

        private void OnFullScreenModeChange(bool argv)
        {
            // Reads the toggle directly instead of the argument; both hold the same new value
            // here.
            Screen.fullScreen = Toggle_FullScreen.isOn;
        }

        // Audio Settings
        private void OnBGMVolumeChanged(float argv)
        {
            // BGMVolume and SFXVolume must match exposed parameter names on the mixer.
            AudioController.Instance.SetVolume("BGMVolume", argv);
        }

        private void OnSFXVolumeChanged(float argv)
        {
            AudioController.Instance.SetVolume("SFXVolume", argv);
        }
    }
}
