// Stand-in for the Unity engine's UI, events, event system and scene manager (UnityEngine.UI,
// UnityEngine.Events, UnityEngine.EventSystems, UnityEngine.SceneManagement). A plain stand-in, not
// Unity: only the members that the game's scripts call.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public class UnityEvent
    {
        readonly List<Action> _calls = new List<Action>();
        public void AddListener(Action call) => _calls.Add(call);

        public void Invoke()
        {
            foreach (var call in _calls.ToArray())
                call();
        }
    }

    public class UnityEvent<T>
    {
        readonly List<Action<T>> _calls = new List<Action<T>>();
        public void AddListener(Action<T> call) => _calls.Add(call);

        public void Invoke(T value)
        {
            foreach (var call in _calls.ToArray())
                call(value);
        }
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public class Text : Component
    {
        public string text = "";
        public Color color = Color.white;
    }

    public class Image : Component
    {
        public Color color = Color.white;
        float _fillAmount = 1;

        public float fillAmount
        {
            get => _fillAmount;
            set => _fillAmount = Math.Clamp(value, 0, 1);
        }
    }

    public class Button : Component
    {
        public UnityEvent onClick = new UnityEvent();
    }

    public class Toggle : Component
    {
        /// <summary>
        /// Assigning isOn here fires no onValueChanged, unlike Unity's Toggle, whose isOn setter
        /// invokes it.
        /// </summary>
        public bool isOn;
        public UnityEvent<bool> onValueChanged = new UnityEvent<bool>();
    }

    public class Slider : Component
    {
        /// <summary>
        /// Assigning value here neither clamps it nor fires onValueChanged, as Unity's Slider
        /// setter does.
        /// </summary>
        public float value;
        public UnityEvent<float> onValueChanged = new UnityEvent<float>();
    }

    public class InputField : Component
    {
        public string text = "";
        public UnityEvent<string> onValueChanged = new UnityEvent<string>();
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
    }

    public interface IPointerDownHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }

    public interface IPointerUpHandler
    {
        void OnPointerUp(PointerEventData eventData);
    }

    public class EventSystem : Component
    {
        public static EventSystem current;

        public EventSystem() => current = this;

        // True while a press that began on the UI is held.
        public bool IsPointerOverGameObject() => Input.overUI;
        /// <summary>
        /// pointerId is ignored here, while Unity checks the given pointer.
        /// </summary>
        public bool IsPointerOverGameObject(int pointerId) => Input.overUI;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    // LoadScene takes effect at the end of the frame, as in Unity.
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => Engine.pendingScene = sceneName;
        public static Scene GetActiveScene() => new Scene { name = Engine.sceneName };
    }
}
