/*
 * Main menu panel: Start loads the game scene, Settings opens the settings panel on the normal
 * canvas, Credits opens a popup, and Quit exits the application. Escape is ignored, so the
 * keyboard cannot close this menu.
 */
using Beans.Audio;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Beans.GUI.Panels
{
    public class MainMenu : BasicPanel
    {
        public Button Button_Start;
        public Button Button_Settings;
        public Button Button_Quit;
        public Button Button_Credits;

        // ---------------- Mono ---------------- //
        private void Start()
        {
            // Each button is looked up by its child name, so renaming a child in the prefab breaks
            // this lookup.
            Button_Start = transform.Find("Button_Start").GetComponent<Button>();
            Button_Settings = transform.Find("Button_Settings").GetComponent<Button>();
            Button_Quit = transform.Find("Button_Quit").GetComponent<Button>();
            Button_Credits = transform.Find("Button_Credits").GetComponent<Button>();

            Button_Start.onClick.AddListener(Event_Start);
            Button_Settings.onClick.AddListener(Event_Settings);
            Button_Quit.onClick.AddListener(Event_Quit);
            Button_Credits.onClick.AddListener(Event_Credits);
        }

        // ---------------- Event ---------------- //
        private void Event_Start()
        {
            SceneManager.LoadScene("GameScene");
        }

        private void Event_Settings()
        {
            UIManager.Instance.Open("SettingsMenu");
        }

        private void Event_Quit()
        {
            // Application.Quit has no effect inside the editor.
            Application.Quit();
        }

        private void Event_Credits()
        {
            UIManager.Instance.Open("CreditsMenu", UIManager.UIType.PopUp);
        }

        // override the press escape traction
        public override void OnCancelButton()
        {
            // do not close the menu by press escape
        }
    }
}
