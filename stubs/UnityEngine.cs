// Stand-in for the Unity engine, whose renderer is not rebuilt: each draw and blit prints a line.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public struct Vector4
    {
        public float x, y, z, w;

        public static Vector4 operator /(Vector4 a, float d) => new Vector4 { x = a.x / d, y = a.y / d, z = a.z / d, w = a.w / d };
    }

    public struct Rect
    {
        private readonly string text;

        public Rect(float x, float y, float width, float height)
        {
            text = String.Format("(x:{0}, y:{1}, width:{2}, height:{3})", x, y, width, height);
        }

        public override string ToString() => text;
    }

    public class Object
    {
        public string name;
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public T GetComponent<T>() => gameObject.components.OfType<T>().FirstOrDefault();
    }

    public class MonoBehaviour : Component { }

    public class Camera : Component
    {
        /// <summary>
        /// Writable here; in Unity it is read-only.
        /// </summary>
        public bool stereoEnabled;
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();

        /// <summary>
        /// Ignores name, leaving it null, unlike Unity, which names the new object.
        /// </summary>
        public GameObject(string name) { }

        public T AddComponent<T>() where T : Component
        {
            T component = Activator.CreateInstance<T>();
            component.gameObject = this;
            components.Add(component);
            return component;
        }
    }

    public class Texture : Object { }

    public class RenderTexture : Texture { }

    public class Shader : Object
    {
        /// <summary>
        /// Never returns null, unlike Unity, which gives null for a shader it cannot find.
        /// </summary>
        public static Shader Find(string name) => new Shader { name = name };
    }

    public class Material : Object
    {
        private readonly Dictionary<string, object> properties = new Dictionary<string, object>();

        public Material(Shader shader)
        {
            name = shader.name;
        }

        public void SetVectorArray(string name, Vector4[] values)
        {
            properties[name] = values.Clone();
        }

        public Vector4[] GetVectorArray(string name) => (Vector4[])properties[name];

        public void SetFloat(string name, float value)
        {
            properties[name] = value;
        }

        public float GetFloat(string name) => (float)properties[name];
    }

    public static class Resources
    {
        public static T Load<T>(string path) where T : Object
        {
            if (!File.Exists(Path.Combine(AppContext.BaseDirectory, "Resources", path + ".png")))
            {
                return null;
            }
            T asset = Activator.CreateInstance<T>();
            asset.name = path;
            return asset;
        }
    }

    public static class Screen
    {
        /// <summary>
        /// Writable fields here, unlike Unity's read-only properties.
        /// </summary>
        public static int width, height;
    }

    public static class GUI
    {
        public static void DrawTexture(Rect position, Texture image) => Graphics.Draw("GUI", position, image);
    }

    public static class GL
    {
        /// <summary>
        /// These are empty here; Unity changes its GL matrix stack.
        /// </summary>
        public static void PushMatrix() { }
        public static void LoadPixelMatrix(float left, float right, float bottom, float top) { }
        public static void PopMatrix() { }
    }

    public static class Graphics
    {
        public static void DrawTexture(Rect screenRect, Texture texture) => Draw("Graphics", screenRect, texture);

        public static void Blit(Texture source, RenderTexture dest) => Console.WriteLine("Blit: copy without material");

        public static void Blit(Texture source, RenderTexture dest, Material mat) => Console.WriteLine("Blit: through material " + mat.name);

        internal static void Draw(string caller, Rect position, Texture image) => Console.WriteLine(caller + " draws " + image.name + " at " + position);
    }
}
