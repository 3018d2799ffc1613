/*
 * Shows a player's health as a row of heart images. Heart i is full when i divided by the heart
 * count is at most current health divided by max health.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Beans.GUI.Panels.InGame
{
    // put on Hearts
    public class HealthDisplay : MonoBehaviour
    {
        public Sprite HeartFull;
        public Sprite HeartEmpty;
        public Image[] Hearts;
        public GameObject PlayerObject;
        public PlayerHp PlayerHealthPoint;

        private void Start()
        {
            // PlayerObject must be assigned before Start runs; InGameHUD does this in its Awake.
            PlayerHealthPoint = PlayerObject.GetComponent<PlayerHp>();

            OnViewUpdate();
        }

        // update health image
        public void OnViewUpdate()
        {
            for (int i = 1; i <= Hearts.Length; i++)
            {
                // Example: with 5 hearts and 60 of 100 hp, hearts 1 to 3 (0.2, 0.4, 0.6) are full
                // and hearts 4 and 5 are empty.
                if ((float)i / Hearts.Length <= (float)PlayerHealthPoint.currenthp / PlayerHealthPoint.maxhp)
                {
                    Hearts[i - 1].sprite = HeartFull;
                }
                else
                {
                    Hearts[i - 1].sprite = HeartEmpty;
                }
            }
        }
    }
}
