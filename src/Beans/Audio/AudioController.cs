/*
 * Plays music and sound effects through two child audio sources and converts between linear volume
 * levels and mixer decibels. On each scene load the menu track rotation is stopped. The main menu
 * scene then starts a timed rotation through MainMenuBGMLoop_List, and the game scene plays one
 * randomly named battle track. Named clips are loaded from Resources on first use and cached in
 * BGMDictionary or SFXDictionary so later calls reuse them.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.SceneManagement;

namespace Beans.Audio
{
    public class AudioController : PersistentSingleton<AudioController>
    {
        public AudioMixer globalAudioMixer;
        public AudioSource BGMPlayer;
        public AudioSource SFXPlayer;
        public AudioClip[] MainMenuBGMLoop_List;
        public string[] BattleBGM_List;
        public AudioClip[] UIButtonClickSFX_List;

        public Dictionary<string, AudioClip> BGMDictionary = new();
        public Dictionary<string, AudioClip> SFXDictionary = new();

        // ---------------- Mono ---------------- //
        private void OnEnable()
        {
            // Requires children named BGM and SFX that carry AudioSource components; the
            // references are refetched whenever the object is re-enabled.
            BGMPlayer = transform.Find("BGM").GetComponent<AudioSource>();
            SFXPlayer = transform.Find("SFX").GetComponent<AudioSource>();
            SceneManager.sceneLoaded += OnSceneLoaded;
        }

        private void OnDisable()
        {
            // Unsubscribing stops a disabled controller from reacting to scene loads and avoids a
            // second handler after it is re-enabled.
            SceneManager.sceneLoaded -= OnSceneLoaded;
        }

        private void OnSceneLoaded(Scene scene, LoadSceneMode loadMode)
        {
            // Cancelling first keeps the menu rotation from running on into another scene.
            CancelBGMListLoop();
            if (scene == SceneManager.GetSceneByName("MainMenu"))
            {
                PlayBGMListLoop();
            }

            if (scene == SceneManager.GetSceneByName("GameScene"))
            {
                // isLoop defaults to false, so the chosen battle track plays once.
                PlayBGM(GetRandomBGMName(ref BattleBGM_List));
            }
        }

        /// <summary>
        /// Play Background Music 
        /// </summary>
        public void PlayBGM(string BGM_Name, bool isLoop = false)
        {
            BGMPlayer.Stop();
            BGMPlayer.loop = isLoop;
            if (!BGMDictionary.TryGetValue(BGM_Name, out var BGM))
            {
                // The key is the file name under Resources/Audio/BGM, so a clip is loaded only on
                // the first request for that name.
                BGMDictionary.TryAdd(BGM_Name, BGM = Resources.Load<AudioClip>($"Audio/BGM/{BGM_Name}"));
            }

            BGMPlayer.clip = BGM;
            BGMPlayer.Play();
        }


        public void PlayBGMListLoop()
        {
            BGMPlayer.Stop();
            // The first check comes after 2 seconds and then every 1.5 seconds; each check
            // switches tracks only once the current clip has stopped.
            InvokeRepeating(nameof(LoopPlayBGMList), 2f, 1.5f);
        }

        /// <summary>
        /// Cancel PlayBGMListLoop()
        /// </summary>
        public void CancelBGMListLoop()
        {
            CancelInvoke(nameof(LoopPlayBGMList));
            BGMPlayer.Stop();
        }

        /// <summary>
        /// Be Invoked Repeatedly, Random Pick a Audio fromed MainMenuBGMLoop_List to Play
        /// </summary>
        public void LoopPlayBGMList()
        {
            if (!BGMPlayer.isPlaying)
            {
                BGMPlayer.loop = false;
                BGMPlayer.clip = MainMenuBGMLoop_List[GetRandomIndex(ref MainMenuBGMLoop_List)];
                BGMPlayer.Play();
            }
        }

        /// <summary>
        /// Play Sound Effect
        /// </summary>
        public void PlaySFX(string SFX_Name)
        {
            if (!SFXDictionary.TryGetValue(SFX_Name, out var SFX))
            {
                SFXDictionary.TryAdd(SFX_Name, SFX = Resources.Load<AudioClip>($"Audio/SFX/{SFX_Name}"));
            }

            // PlayOneShot layers the clip over any sound still playing instead of replacing the
            // source's clip.
            SFXPlayer.PlayOneShot(SFX);
        }

        // ---------------- Lib ---------------- //

        public void SetVolume(string target, float percentage)
        {
            // Example: 0.5 becomes about -6.02 dB and 1 becomes 0 dB.
            globalAudioMixer.SetFloat(target, floatToVolumedB(percentage));
        }

        public float GetVolumePercentage(string target)
        {
            if (globalAudioMixer.GetFloat(target, out var result))
            {
                return VolumedBTofloat(result);
            }

            // Returns 0 when the mixer has no exposed parameter of that name.
            return 0;
        }

        public static float floatToVolumedB(float input)
        {
            if (input <= 0)
            {
                // Log10 of 0 is negative infinity, so zero and negative input is clamped, which
                // gives a floor of -80 dB.
                input = 0.0001f;
            }

            return Mathf.Log10(input) * 20;
        }

        public static float VolumedBTofloat(float input)
        {
            // Inverse of floatToVolumedB: -6.02 dB gives about 0.5, and -80 dB gives 0.0001.
            return Mathf.Pow(10, input / 20);
        }

        public int GetRandomIndex(ref AudioClip[] list)
        {
            var length = list.GetLength(0);
            // The integer upper bound is exclusive, so a length of 3 yields 0, 1 or 2; the array
            // must not be empty.
            return Random.Range(0, length);
        }

        public string GetRandomBGMName(ref string[] list)
        {
            var length = list.GetLength(0);
            
            return list[Random.Range(0, length)];
        }
    }
}
