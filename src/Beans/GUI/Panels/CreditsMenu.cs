/*
 * Credits popup whose Back button closes it, which through BasicPanel also removes it from
 * UIManager's open panel list.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Beans.GUI.Panels
{
    public class CreditsMenu : BasicPanel
    {
        public Button Button_Back;

        // ---------------- Mono ---------------- //
        private void Start()
        {
            Button_Back = transform.Find("Button_Back").GetComponent<Button>();

            Button_Back.onClick.AddListener(Close);
        }
    }
}
