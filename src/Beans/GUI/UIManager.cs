/*
 * Opens UI panels by instantiating prefabs from Resources/UI/Prefabs onto one of three child
 * canvases and tracks them in opening order, so Escape goes to the newest. Panels remove
 * themselves from the list when destroyed, because BasicPanel.OnDestroy calls OnPanelClosing. On
 * each scene load every tracked panel is closed, and then the main menu or the in-game HUD opens
 * on the background canvas, depending on the scene. Loaded prefabs are cached by name.
 */
using System.Collections.Generic;
using Beans.GUI.Panels;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Beans.GUI
{
    public class UIManager : PersistentSingleton<UIManager>
    {
        // UI root
        public GameObject _UIRoot;
        public Canvas _Canvas_Background;
        public Canvas _Canvas_Normal;
        public Canvas _Canvas_PopUp;
        private List<BasicPanel> UIPanelList = new();   // the intermediate for stored the panel to close immediately
        private Dictionary<string, GameObject> UIPrefabs_Cached = new();    // where cached the prefabs

        // the directory of UIPrefabs
        private const string _Dir_UIPrefabs = "UI/Prefabs";

        public enum UIType
        {
            Background,
            Normal,
            PopUp,
        }

        private void OnEnable()
        {
            _UIRoot = gameObject;
            // Requires child canvases named Background, Normal and PopUp.
            _Canvas_Background = _UIRoot.transform.Find("Background").GetComponent<Canvas>();
            _Canvas_Normal = _UIRoot.transform.Find("Normal").GetComponent<Canvas>();
            _Canvas_PopUp = _UIRoot.transform.Find("PopUp").GetComponent<Canvas>();

            SceneManager.sceneLoaded += OnSceneLoaded;
        }

        private void OnDisable()
        {
            SceneManager.sceneLoaded -= OnSceneLoaded;
        }

        private void OnSceneLoaded(Scene scene, LoadSceneMode loadMode)
        {
            Debug.Log("OnSceneLoaded Message!");
            // Close calls Destroy, which takes effect later in the frame, so the list is not
            // changed while it is being iterated; the later OnPanelClosing calls find nothing left
            // to remove after the Clear.
            foreach (var x in UIPanelList)
            {
                x.Close();
            }

            UIPanelList.Clear();

            if (scene == SceneManager.GetSceneByName("MainMenu"))
            {
                Open("MainMenu", UIType.Background);
                return;
            }

            if (scene == SceneManager.GetSceneByName("GameScene"))
            {
                Open("InGameHUD", UIType.Background);
                return;
            }

        }

        // escape goes to the panel opened last
        private void Update()
        {
            if (Input.GetKeyDown(KeyCode.Escape) && UIPanelList.Count != 0)
            {
                // The HUD or main menu is opened first, so any overlay opened after it receives
                // Escape ahead of it.
                UIPanelList[UIPanelList.Count - 1].OnCancelButton();
            }
        }

        // the callback that should execute when panel is closing
        internal void OnPanelClosing(BasicPanel panel)
        {
            // drop it from the list
            UIPanelList.Remove(panel);
        }

        public void Open(string name, UIType type = UIType.Normal)
        {
            // Instantiate a UI GameObject
            var UIGameObject = Instantiate(GetUIPrefab(name), GetCanvas(type).transform);
            // The prefab's root must carry a BasicPanel; it is added at the end of the list, so it
            // becomes the Escape target.
            var UI = UIGameObject.GetComponent<BasicPanel>();
            UIPanelList.Add(UI);
        }

        public void Open(string name, string message, UIType type = UIType.Normal)
        {
            // Instantiate a UI GameObject
            var UIGameObject = Instantiate(GetUIPrefab(name), GetCanvas(type).transform);
            var UI = UIGameObject.GetComponent<BasicPanel>();
            UIPanelList.Add(UI);
        }

        public void Close(BasicPanel target)
        {
            // Removal from the list happens later, when the object is actually destroyed.
            target.Close();
        }

        public Canvas GetCanvas(UIType input = UIType.Normal)
        {
            // Unknown values fall back to the Normal canvas.
            return input switch
            {
                UIType.Background => _Canvas_Background,
                UIType.Normal => _Canvas_Normal,
                UIType.PopUp => _Canvas_PopUp,
                _ => _Canvas_Normal,
            };
        }


        private GameObject GetUIPrefab(string name)
        {
            if (!UIPrefabs_Cached.TryGetValue(name, out var Prefab))
            {
                // A failed load is dropped from the cache again, so a missing prefab is retried and
                // warned of on each call.
                UIPrefabs_Cached.TryAdd(name, Prefab = Resources.Load<GameObject>($"{_Dir_UIPrefabs}/{name}"));
                if (Prefab == null)
                {
                    Debug.LogWarning($"UIManager: UI:{name} not found!");
                    UIPrefabs_Cached.Remove(name);
                }
            }

            return Prefab;
        }
    }
}
