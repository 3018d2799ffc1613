using UnityEngine;

namespace Beans
{
    /// <summary>
    /// A SingleInstance whose kept instance survives scene loads; a later copy destroys its own
    /// GameObject in Awake, so subclasses overriding Awake must call base first.
    /// </summary>
    public class PersistentSingleton<T> : SingleInstance<T> where T : Component
    {
        protected override void Awake()
        {
            base.Awake();
            if (Instance == this)
            {
                DontDestroyOnLoad(gameObject);
            }
        }
    }
}
