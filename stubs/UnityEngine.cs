// Stands in for the Unity engine, which is not rebuilt here: what the scripts, example and tests call.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.Rendering;

namespace UnityEngine
{
    public class ExecuteAlways : Attribute { }
    public enum FilterMode { Point, Bilinear }
    public enum DepthTextureMode { None, DepthNormals }
    public class Material { }

    public static class Shader
    {
        public static int PropertyToID(string name) => name.GetHashCode();
    }

    public class GameObject
    {
        internal readonly List<Component> components = new();

        public T AddComponent<T>() where T : Component, new()
        {
            // Unlike Unity, adding a component here runs no Awake or OnEnable, so callers send
            // those messages themselves.
            T component = new() { gameObject = this };
            components.Add(component);
            return component;
        }
    }

    public class Component
    {
        public GameObject gameObject { get; internal set; }

        public bool TryGetComponent<T>(out T component)
        {
            component = (T)(object)gameObject.components.Find(c => c is T);
            return component != null;
        }

        /// <summary>
        /// This reaches only this component, unlike Unity's SendMessage, which calls every script
        /// on the GameObject.
        /// </summary>
        public void SendMessage(string methodName) => GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Invoke(this, null);
    }

    public class MonoBehaviour : Component { }

    public class Camera : Component
    {
        public DepthTextureMode depthTextureMode;
        public readonly List<CommandBuffer> commandBuffers = new();
        public void AddCommandBuffer(CameraEvent evt, CommandBuffer buffer) => commandBuffers.Add(buffer);
        public void RemoveCommandBuffer(CameraEvent evt, CommandBuffer buffer) => commandBuffers.Remove(buffer);
    }
}

namespace UnityEngine.Rendering
{
    public enum CameraEvent { BeforeImageEffectsOpaque }
    public enum BuiltinRenderTextureType { CameraTarget }

    public class CommandBuffer
    {
        public string name;
        public readonly List<string> commands = new();
        public void Clear() => commands.Clear();
        /// <summary>
        /// This frees nothing, whereas Unity's Release frees the buffer's resources.
        /// </summary>
        public void Release() { }
        public void GetTemporaryRT(int nameID, int width, int height, int depthBuffer, FilterMode filter) => commands.Add($"GetTemporaryRT {nameID} {width} {height} {depthBuffer} {filter}");
        public void SetGlobalFloat(int nameID, float value) => commands.Add($"SetGlobalFloat {nameID} {value}");
        public void SetGlobalTexture(int nameID, object value) => commands.Add($"SetGlobalTexture {nameID} {value}");
        public void Blit(object source, object dest) => commands.Add($"Blit {source} {dest}");
        public void Blit(object source, object dest, Material mat, int pass) => commands.Add($"Blit {source} {dest} {mat} {pass}");
        public void ReleaseTemporaryRT(int nameID) => commands.Add($"ReleaseTemporaryRT {nameID}");
    }
}
