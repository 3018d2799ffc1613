/*
 * Writes a player's goal count into the TMP text on the same object; PlayerObject is assigned from
 * outside, and InGameHUD refreshes the text every 0.1 seconds.
 */
using TMPro;
using UnityEngine;

namespace Beans.GUI.Panels.InGame
{
    // put on score text
    public class ScoreDisplay : MonoBehaviour
    {
        public TMP_Text Display;
        public GameObject PlayerObject;
        public PlayerControl PlayerData;

        private void Start()
        {
            Display = GetComponent<TMP_Text>();

            PlayerData = PlayerObject.GetComponent<PlayerControl>();

            OnViewUpdate();
        }

        public void OnViewUpdate()
        {
            Display.text = PlayerData.goal.ToString();
        }
    }
}
