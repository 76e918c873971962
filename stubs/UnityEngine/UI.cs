// Stand-in for the Unity engine's UI and events (UnityEngine.UI, UnityEngine.Events), not the
// engine itself: widgets as plain state; Toggle and Slider fire onValueChanged when the value
// changes, as Unity does.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public abstract class UnityEventBase
    {
        protected List<Delegate> calls = new List<Delegate>();

        public void RemoveAllListeners() => calls.Clear();

        /// <summary>An instantiated widget gets its own event with the same listeners.</summary>
        internal UnityEventBase Copy()
        {
            var copy = (UnityEventBase)MemberwiseClone();
            copy.calls = new List<Delegate>(calls);
            return copy;
        }
    }

    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) => calls.Add(call);

        public void Invoke()
        {
            foreach (UnityAction call in calls.ToArray()) call();
        }
    }

    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) => calls.Add(call);

        public void Invoke(T0 arg0)
        {
            foreach (UnityAction<T0> call in calls.ToArray()) call(arg0);
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        static readonly Material defaultMaterial = new Material();
        Material ownMaterial;
        public string text = "";
        /// <summary>As in Unity, a text without its own material gives the default one that all texts share.</summary>
        public Material material { get => ownMaterial ?? defaultMaterial; set => ownMaterial = value; }
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
        public UnityEvent onClick = new UnityEvent();
    }

    /// <summary>A widget whose value fires onValueChanged when it changes.</summary>
    public abstract class ValueWidget<T> : Behaviour
    {
        T current;
        public bool interactable = true;
        public UnityEvent<T> onValueChanged = new UnityEvent<T>();

        protected T Value
        {
            get => current;
            set
            {
                if (EqualityComparer<T>.Default.Equals(current, value)) return;
                current = value;
                onValueChanged.Invoke(value);
            }
        }
    }

    public class Toggle : ValueWidget<bool>
    {
        public bool isOn { get => Value; set => Value = value; }
    }

    public class Slider : ValueWidget<float>
    {
        public float value { get => Value; set => Value = value; }
    }
}
