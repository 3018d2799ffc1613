/*
 * Base class for UI panels. Closing a panel destroys its object, and the destruction tells
 * UIManager to drop the panel from its open list, whatever caused it.
 */
using UnityEngine;

namespace Beans.GUI.Panels
{
    public class BasicPanel : MonoBehaviour
    {
        public void Close()
        {
            Destroy(gameObject);
        }

        // execute when gameobject be destroyed
        protected virtual void OnDestroy()
        {
            PersistentSingleton<UIManager>.Instance.OnPanelClosing(this);
        }

        public virtual void OnCancelButton()
        {
            Close();
        }
    }
}
