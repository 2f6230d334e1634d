using System.Collections.Generic;
using IxroMex.Config;
using IxroMex.UI;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Example
{
    /// <summary>
    /// Makes objects as the editor would: a named child with its components. A child of an inactive holder is a
    /// prefab, so its scripts wake only in a clone.
    /// </summary>
    static class Build
    {
        static readonly List<GameObject> asleep = new List<GameObject>();

        /// <summary>
        /// A scene root, kept inactive until Wake: as when the engine loads a scene, every field is set before
        /// the first Awake.
        /// </summary>
        public static GameObject Root(string name)
        {
            var root = new GameObject(name);
            root.SetActive(false);
            asleep.Add(root);
            return root;
        }

        /// <summary>Activates the roots made since the last Wake.</summary>
        public static void Wake()
        {
            foreach (GameObject root in asleep.ToArray())
            {
                root.SetActive(true);
            }
            asleep.Clear();
        }

        public static GameObject Child(GameObject parent, string name)
        {
            var go = new GameObject(name);
            if (parent != null)
            {
                go.transform.SetParent(parent.transform, false);
            }
            return go;
        }

        public static T Add<T>(GameObject parent, string name) where T : Component
        {
            return Child(parent, name).AddComponent<T>();
        }

        /// <summary>An inactive holder for prefabs.</summary>
        public static GameObject Holder(GameObject parent)
        {
            var holder = Child(parent, "Prefabs");
            holder.SetActive(false);
            return holder;
        }

        public static GameObject Canvas()
        {
            var canvas = Root("Canvas");
            canvas.AddComponent<RectTransform>();
            canvas.AddComponent<Canvas>();
            return canvas;
        }

        public static Text Label(GameObject parent, string name, string text = "")
        {
            var label = Add<Text>(parent, name);
            label.text = text;
            return label;
        }

        /// <summary>A counter that shows its value in its own Text.</summary>
        public static CounterHolder Counter(GameObject parent, string name, string format = "{0}")
        {
            var text = Label(parent, name);
            var counter = text.gameObject.AddComponent<CounterHolder>();
            counter.counterText = text;
            counter.counterFormat = format;
            return counter;
        }

        public static Button Button(GameObject parent, string name, params UnityAction[] onClick)
        {
            var button = Add<Button>(parent, name);
            foreach (UnityAction call in onClick)
            {
                button.onClick.AddListener(call);
            }
            return button;
        }

        public static AnimatedButton Animated(GameObject parent, string name, params UnityAction[] onClick)
        {
            var go = Child(parent, name);
            go.AddComponent<RectTransform>();
            var button = go.AddComponent<AnimatedButton>();
            foreach (UnityAction call in onClick)
            {
                button.onClick.AddListener(call);
            }
            return button;
        }

        /// <summary>A popup prefab, with a Close button unless its own buttons close it.</summary>
        public static T Popup<T>(GameObject prefabs, string name, bool closeButton = true) where T : Popup
        {
            var go = Child(prefabs, name);
            go.AddComponent<RectTransform>();
            var popup = go.AddComponent<T>();
            if (closeButton)
            {
                Button(go, "Close", popup.Close);
            }
            return popup;
        }

        /// <summary>An animated button with a caption Text child, for code that writes the caption.</summary>
        public static AnimatedButton Captioned(GameObject parent, string name, params UnityAction[] onClick)
        {
            var button = Animated(parent, name, onClick);
            Label(button.gameObject, name + "Caption", name);
            return button;
        }

        public static ImageLoader Picture(GameObject parent, string name)
        {
            var image = Add<Image>(parent, name);
            var loader = image.gameObject.AddComponent<ImageLoader>();
            loader.image = image;
            return loader;
        }

        public static SpritesHolder Icon(GameObject parent, string name, SpritesSetting sprites)
        {
            var holder = Add<SpritesHolder>(parent, name);
            holder.spriteSetting = sprites;
            holder.images = new Image[0];
            holder.spriteRenderers = new SpriteRenderer[0];
            return holder;
        }

        public static T Opener<T>(GameObject parent, string name, Popup prefab) where T : PopupOpener
        {
            var opener = Add<T>(parent, name);
            opener.popupPrefab = prefab.gameObject;
            return opener;
        }
    }
}
