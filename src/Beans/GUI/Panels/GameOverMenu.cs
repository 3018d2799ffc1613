/*
 * End-of-match panel that freezes game time while it is shown and wires Retry and Quit to scene
 * loads in GameControl. It picks a winner image by comparing the two players' goal counts.
 * Destroying the panel restores normal time.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using static UnityEngine.UI.Dropdown;
using static UnityEngine.UI.Slider;

namespace Beans.GUI.Panels
{
    public class GameOverMenu : BasicPanel
    {
        public Button Button_Retry;
        public Button Button_Quit;
        public Image winnerIs;
        /// <summary>
        /// Index 0 is the draw image, 1 is the image for a Player1 win and 2 is the image for a
        /// Player2 win.
        /// </summary>
        public Sprite[] winnerPhoto;//0draw
        public PlayerControl Player1;
        public PlayerControl Player2;

        // ---------------- Mono ---------------- //
        private void Start()
        {
            Button_Retry = transform.Find("Button_Retry").GetComponent<Button>();
            Button_Quit = transform.Find("Button_Quit").GetComponent<Button>();

            winnerIs = transform.Find("Image_winnerIs").GetComponent<Image>();

            Button_Retry.onClick.AddListener(SingleInstance<GameControl>.Instance.Event_Retry);
            Button_Quit.onClick.AddListener(SingleInstance<GameControl>.Instance.Event_Quit);

            SendMessageUpwards("OnGamePause", SendMessageOptions.DontRequireReceiver);// set game time as usual, no matter current is paused or not.
            //get players
            foreach (var InGamePlayer in GameObject.FindGameObjectsWithTag("Player"))
            {
                // Any tagged player not named Player1 becomes Player2, so exactly two tagged
                // players are expected.
                if (InGamePlayer.name == "Player1")   Player1 = InGamePlayer.GetComponent<PlayerControl>();

                else    Player2 = InGamePlayer.GetComponent<PlayerControl>();
            }
            //compare and choice the Image
            if (Player1.goal > Player2.goal)    winnerIs.sprite = winnerPhoto[1];

            else if (Player1.goal < Player2.goal)   winnerIs.sprite = winnerPhoto[2];

            else    winnerIs.sprite = winnerPhoto[0];
        }

        private void OnEnable()
        {
            // pause the game when showing this menu
            Time.timeScale = 0;
        }

        protected override void OnDestroy()
        {
            // This overrides the base OnDestroy, so it repeats the list removal itself before
            // resetting timeScale to 1.
            PersistentSingleton<UIManager>.Instance.OnPanelClosing(this);

            // go back to normal when this menu is being destroyed
            Time.timeScale = 1;
        }
    }
}
