/*
 * Pause panel that stops game time while it is enabled and restores it when destroyed. Resume
 * simply closes the panel, Retry and Quit go through GameControl, and Settings opens the settings
 * panel.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Beans.GUI.Panels
{
    public class PauseMenu : BasicPanel
    {
        public Button Button_Resume;
        public Button Button_Retry;
        public Button Button_Settings;
        public Button Button_Quit;

        // ---------------- Mono ---------------- //
        private void Start()
        {
            Button_Resume = transform.Find("Button_Resume").GetComponent<Button>();

            Button_Retry = transform.Find("Button_Retry").GetComponent<Button>();

            Button_Settings = transform.Find("Button_Settings").GetComponent<Button>();

            Button_Quit = transform.Find("Button_Quit").GetComponent<Button>();

            // Closing destroys the panel, and OnDestroy then resets timeScale to 1.
            Button_Resume.onClick.AddListener(Close);

            Button_Retry.onClick.AddListener(GameControl.Instance.Event_Retry);

            Button_Settings.onClick.AddListener(Event_Settings);

            Button_Quit.onClick.AddListener(GameControl.Instance.Event_Quit);
        }

        private void Event_Settings()
        {
            UIManager.Instance.Open("SettingsMenu");
        }

        private void OnEnable()
        {
            // pause the game when showing this menu
            Time.timeScale = 0;
        }

        protected override void OnDestroy()
        {
            // The base OnDestroy is replaced, so the removal from UIManager's list is repeated
            // here.
            PersistentSingleton<UIManager>.Instance.OnPanelClosing(this);

            // go back to normal when this menu is being destroyed
            Time.timeScale = 1;

            // Sent after time is restored, and no receiver is required to handle it.
            SendMessageUpwards("OnPauseMenuClose", SendMessageOptions.DontRequireReceiver);
        }
    }
}
