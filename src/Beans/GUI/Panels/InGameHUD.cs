/*
 * Match HUD that binds the two tagged players to their score and health displays. Every 0.1
 * seconds it then refreshes both scores and the countdown text from the object named Timer. Escape
 * opens the pause menu instead of closing this panel.
 */
using Beans.GUI.Panels.InGame;
using TMPro;
using UnityEngine;

namespace Beans.GUI.Panels
{
    public class InGameHUD : BasicPanel
    {
        public InGame.HealthDisplay healthDisplay_P1;
        public InGame.ScoreDisplay scoreDisplay_P1;
        public InGame.HealthDisplay healthDisplay_P2;
        public InGame.ScoreDisplay scoreDisplay_P2;

        public GameObject Player1;
        public GameObject Player2;
        public GameObject RespawnTimeIndicatorP1;
        public GameObject RespawnTimeIndicatorP2;
        public TMP_Text Text_Timer;
        public InGameTimer timeleft;

		/// <summary>
		/// Runs in Awake so score and health displays get their players before their own Start reads
		/// them.
		/// </summary>
		private void Awake()
		{
            foreach (var InGamePlayer in GameObject.FindGameObjectsWithTag("Player"))
            {
                // Any tagged player not named Player1 is treated as Player2.
                if (InGamePlayer.name== "Player1")
                {
                    Player1 = InGamePlayer;
                }
                else
                {
                    Player2 = InGamePlayer;
                }

            }
            scoreDisplay_P1.PlayerObject = Player1;
            scoreDisplay_P2.PlayerObject = Player2;
            healthDisplay_P1.PlayerObject = Player1;
            healthDisplay_P2.PlayerObject = Player2;
		}

        private void Start()
        {
            //setInvoke
            InvokeRepeating("OnViewUpdate", 0.0f, 0.1f);

            Text_Timer = transform.Find("Text_Timer").GetComponent<TMP_Text>();
            // Requires a scene object named Timer that carries an InGameTimer.
            timeleft =  GameObject.Find("Timer").GetComponent<InGameTimer>();
        }

        // escape in the match pauses instead of closing the HUD
        public override void OnCancelButton()
        {
            UIManager.Instance.Open("PauseMenu");
        }

        public void OnViewUpdate()
        {
            scoreDisplay_P1.OnViewUpdate();
            scoreDisplay_P2.OnViewUpdate();
            // When the time left is negative, the last number stays on screen; once it drops below
            // 10 seconds the text turns red and stays red.
            if (timeleft.timeleft >= 0)
            {
                // The cast truncates, so 9.7 seconds shows as 9.
                Text_Timer.text = ((int)timeleft.timeleft).ToString();
                if (timeleft.timeleft < 10)
                {
                    Text_Timer.color = Color.red;
                }
            }
        }
    }
}
