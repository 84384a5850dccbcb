// A plain stand-in for the Unity engine's modules (SceneManagement, Events, EventSystems, UI): only the
// members that the scripts and stubs/Player call, each doing its real work.
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single
    }

    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        private static Scene activeScene;

        // Raised once a scene is active, for the player to create that scene's objects.
        public static event UnityAction<Scene> sceneLoaded;

        public static Scene GetActiveScene()
        {
            return activeScene;
        }

        public static void LoadScene(string sceneName)
        {
            LoadScene(sceneName, LoadSceneMode.Single);
        }

        public static void LoadScene(string sceneName, LoadSceneMode mode)
        {
            // Loads at once, so code after the call in the same method already runs against the
            // new scene; Unity finishes a LoadScene in the next frame.
            objects.ForEach(gameObject => gameObject.destroyed = true);
            objects.Clear();
            activeScene = new Scene { name = sceneName };
            sceneLoaded?.Invoke(activeScene);
            for (int i = 0; i < objects.Count; i++)
            {
                foreach (MonoBehaviour behaviour in objects[i].components.OfType<MonoBehaviour>().ToList())
                {
                    if (behaviour.enabled && behaviour.gameObject.activeInHierarchy)
                    {
                        // Only Start runs, and only for behaviours that exist by the end of this
                        // loop; unlike Unity, there is no Awake, OnEnable or Update, and objects
                        // made later never get Start.
                        behaviour.CallStart();
                    }
                }
            }
        }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent
    {
        private readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call)
        {
            listeners.Add(call);
        }

        public void Invoke()
        {
            listeners.ForEach(call => call());
        }
    }

    public class UnityEvent<T0>
    {
        private readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call)
        {
            listeners.Add(call);
        }

        public void Invoke(T0 arg0)
        {
            listeners.ForEach(call => call(arg0));
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class BaseEventData
    {
    }

    public enum EventTriggerType
    {
        PointerEnter,
        PointerExit
    }

    public class EventTrigger : MonoBehaviour
    {
        public class TriggerEvent : UnityEvent<BaseEventData>
        {
        }

        public class Entry
        {
            public EventTriggerType eventID;
            public TriggerEvent callback = new TriggerEvent();
        }

        public List<Entry> triggers = new List<Entry>();

        public void OnPointerEnter(BaseEventData eventData)
        {
            Execute(EventTriggerType.PointerEnter, eventData);
        }

        public void OnPointerExit(BaseEventData eventData)
        {
            Execute(EventTriggerType.PointerExit, eventData);
        }

        private void Execute(EventTriggerType id, BaseEventData eventData)
        {
            triggers.Where(entry => entry.eventID == id).ToList().ForEach(entry => entry.callback.Invoke(eventData));
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text;
    }

    public class Image : MonoBehaviour
    {
        public Sprite sprite;
    }

    public class Button : MonoBehaviour
    {
        public UnityEvent onClick = new UnityEvent();
    }
}
