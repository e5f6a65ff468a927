using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Example
{
    /// <summary>What an editor does when a scene is made: objects, their components and blank art.</summary>
    static class Build
    {
        public static GameObject Go(string name, GameObject parent = null, float x = 0, float y = 0, string tag = null, bool active = true)
        {
            var go = new GameObject(name);
            if (parent != null) go.transform.SetParent(parent.transform, false);
            go.transform.localPosition = new Vector3(x, y, 0);
            if (tag != null) go.tag = tag;
            if (!active) go.SetActive(false);
            return go;
        }

        public static T Add<T>(this GameObject go, Action<T> set = null) where T : Component
        {
            var c = go.AddComponent<T>();
            set?.Invoke(c);
            return c;
        }

        public static Text Text(string name, GameObject parent, string text = "")
        {
            return Go(name, parent).Add<Text>(t => t.text = text);
        }

        public static Image Image(string name, GameObject parent, string sprite = null)
        {
            return Go(name, parent).Add<Image>(i => i.sprite = sprite == null ? null : Sprite(sprite));
        }

        /// <summary>A button with an Image, a Text child named Text, and a handler wired as in the inspector.</summary>
        public static Button Button(string name, GameObject parent, UnityAction onClick = null, string label = "")
        {
            var go = Go(name, parent);
            go.Add<Image>();
            Text("Text", go, label);
            var button = go.Add<Button>();
            if (onClick != null) button.onClick.AddListener(onClick);
            return button;
        }

        /// <summary>A button whose label is a Text on its own object (so it is found while the button is off).</summary>
        public static Button LabelButton(string name, GameObject parent, string label = "")
        {
            return Text(name, parent, label).gameObject.Add<Button>();
        }

        public static Slider Slider(string name, GameObject parent, float max = 1)
        {
            return Go(name, parent).Add<Slider>(s => s.maxValue = max);
        }

        public static BoxCollider2D Box(this GameObject go, float width = 1, float height = 1)
        {
            return go.Add<BoxCollider2D>(c => c.size = new Vector2(width, height));
        }

        public static Sprite Sprite(string name)
        {
            return new Sprite { name = name };
        }

        public static Sprite[] Sprites(params string[] names)
        {
            return Array.ConvertAll(names, Sprite);
        }

        public static T Asset<T>(string name, Action<T> set = null) where T : ScriptableObject
        {
            var asset = ScriptableObject.CreateInstance<T>();
            asset.name = name;
            set?.Invoke(asset);
            return asset;
        }

        /// <summary>Makes an object a prefab: outside the scene, used only through Instantiate.</summary>
        public static GameObject Prefab(GameObject go)
        {
            Host.Prefab(go);
            return go;
        }

        public static GameObject Camera(float size = 5)
        {
            var cam = Go("Main Camera", tag: "MainCamera");
            cam.Add<Camera>(c => c.orthographicSize = size);
            return cam;
        }
    }
}
