/*
 * Acts as the engine for Colorbleed: it sets a screen size, builds a main camera carrying the
 * effect and its material, and sends Start. It then sends OnPostRender, OnRenderImage and OnGUI,
 * in that order, for each of two frames. Every message is found by name among the component's
 * non-public instance methods.
 */
using System;
using System.Reflection;
using Ixronor.Colorbleeding.Demo;
using UnityEngine;

namespace Ixronor.Colorbleeding.Example
{
    /// <summary>Plays Unity's part: sends Colorbleed its messages for two frames.</summary>
    public static class Program
    {
        public static void Main(String[] args)
        {
            Colorbleed colorbleed = Start(args);
            for (int frame = 0; frame < 2; frame++)
            {
                Send(colorbleed, "OnPostRender");
                Send(colorbleed, "OnRenderImage", new RenderTexture(), new RenderTexture());
                Send(colorbleed, "OnGUI");
            }
        }

        public static Colorbleed Start(params String[] args)
        {
            // Width and height come from the first two arguments, defaulting to 1024 by 768.
            Screen.width = args.Length > 0 ? int.Parse(args[0]) : 1024;
            Screen.height = args.Length > 1 ? int.Parse(args[1]) : 768;
            GameObject mainCamera = new GameObject("Main Camera");
            mainCamera.AddComponent<Camera>().stereoEnabled = args.Length > 2 && args[2] == "stereo";
            Colorbleed colorbleed = mainCamera.AddComponent<Colorbleed>();
            // This must come before the Start message, which writes into this material.
            colorbleed.CBMaterial = new Material(Shader.Find("Hidden/Colorbleed"));
            Send(colorbleed, "Start");
            return colorbleed;
        }

        public static void Send(Colorbleed colorbleed, String message, params object[] args)
        {
            // An unknown name makes GetMethod return null, so Invoke then throws
            // NullReferenceException.
            typeof(Colorbleed).GetMethod(message, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(colorbleed, args);
        }
    }
}
