/*
 * Success panel that links Next Level, Retry and Quit to scene loads in GameControl and sends
 * OnGamePause upward on start. Retry and Quit are found by child name, while Button_NextLevel must
 * already be set on the component.
 */
using Beans.GUI;
using UnityEngine;
using UnityEngine.UI;

namespace Beans.GUI.Panels
{
    public class LevelPassed : BasicPanel
    {
        public Button Button_NextLevel;
        public Button Button_Retry;
        public Button Button_Quit;

        // ---------------- Mono ---------------- //
        private void Start()
        {
            Button_Retry = transform.Find("Button_Retry").GetComponent<Button>();

            Button_Quit = transform.Find("Button_Quit").GetComponent<Button>();

            Button_NextLevel.onClick.AddListener(GameControl.Instance.Event_NextLevel);

            Button_Retry.onClick.AddListener(GameControl.Instance.Event_Retry);

            Button_Quit.onClick.AddListener(GameControl.Instance.Event_Quit);

            SendMessageUpwards("OnGamePause", SendMessageOptions.DontRequireReceiver);// set game time as usual, no matter current is paused or not.
        }
    }
}
