/*
 * Shows each player's remaining respawn time, read from the object named Resurrection. The text
 * updates on every physics step, and the child texts are found by name.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Beans.GUI.Panels
{
    public class RespawnTimer : MonoBehaviour
    {
        public GameObject TimerObj;
        public Resurrection resurrection;
        public TMP_Text Text_P1Respawn;
        public TMP_Text Text_P2Respawn;

		private void Start()
        {
            TimerObj = GameObject.Find("Resurrection");
            resurrection  = TimerObj.GetComponent<Resurrection>();

            Text_P1Respawn = transform.Find("Text_P1Respawn").GetComponent<TMP_Text>();
            Text_P2Respawn = transform.Find("Text_P2Respawn").GetComponent<TMP_Text>();
        }

        private void FixedUpdate()
        {
            // Values are truncated to whole seconds, so 2.9 shows as 2 and any value between 0 and
            // 1 shows as 0; zero or below clears the text.
            if (resurrection.p1 > 0)
                {
                    Text_P1Respawn.text = ((int)resurrection.p1).ToString();
                }
                else
                {
                    Text_P1Respawn.text = "";
                }

                if (resurrection.p2 > 0)
                {
                    Text_P2Respawn.text = ((int)resurrection.p2).ToString();
                }
                else
                {
                    Text_P2Respawn.text = "";
                }
        }
	}
}
