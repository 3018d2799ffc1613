using UnityEngine;

namespace Beans
{
    /// <summary>
    /// Base for components that keep one live instance; a later copy destroys its own GameObject in
    /// Awake, so subclasses overriding Awake must call base first.
    /// </summary>
    public class SingleInstance<T> : MonoBehaviour where T : Component
    {
        public static T Instance { get; private set; }  // Singleton, only one access, other race will be destroy while running
        protected virtual void Awake()
        {

            if (Instance == null)
            {
                Instance = this as T;
            }
            else if ( Instance != this )
            {
                Destroy(gameObject);
            }
        }
        }
}
