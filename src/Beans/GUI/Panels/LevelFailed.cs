/*
 * Failure panel whose Retry reloads the game scene and whose Quit loads the main menu through
 * GameControl. On start it sends OnGamePause up the hierarchy, and no receiver is required to
 * handle it.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Beans.GUI.Panels
{
    public class LevelFailed : BasicPanel
    {
        public Button Button_Retry;
        public Button Button_Quit;

        // ---------------- Mono ---------------- //
        private void Start()
        {
            Button_Retry = transform.Find("Button_Retry").GetComponent<Button>();
            Button_Quit = transform.Find("Button_Quit").GetComponent<Button>();

            Button_Retry.onClick.AddListener(GameControl.Instance.Event_Retry);
            Button_Quit.onClick.AddListener(GameControl.Instance.Event_Quit);

            SendMessageUpwards("OnGamePause", SendMessageOptions.DontRequireReceiver);// set game time as usual, no matter current is paused or not.
        }
    }
}
