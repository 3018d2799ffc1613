using UnityEngine;
using UnityEngine.SceneManagement;

namespace Beans.GUI
{
    public class GameControl : SingleInstance<GameControl>
    {
        // execute when need to go to the next level
        internal void Event_NextLevel()
        {
            // Leads back to the menu scene, same as Event_Quit.
            SceneManager.LoadScene("MainMenu");
        }

        // execute when need to retry
        internal void Event_Retry()
        {
            // Reloading the scene rebuilds the match from scratch.
            SceneManager.LoadScene("GameScene");
        }

        // execute when exiting from game
        internal void Event_Quit()
        {
            SceneManager.LoadScene("MainMenu");
        }
    }
}
