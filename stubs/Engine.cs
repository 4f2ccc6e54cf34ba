// Stand-in for Unity's engine (UnityEngine), not Unity itself: just the members that the game's
// scripts and the host in example/ call, so the scripts build and run without Unity.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        // Unity's objects convert to false when missing.
        public static implicit operator bool(Object obj)
        {
            return !(obj is null);
        }
    }

    public class Component : Object
    {
    }

    public class MonoBehaviour : Component
    {
    }

    public class GameObject : Object
    {
        private readonly List<Component> _components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
        }

        public string name { get; }

        public bool activeSelf { get; private set; } = true;

        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T();
            _components.Add(component);
            return component;
        }

        public T GetComponent<T>()
        {
            foreach (var component in _components)
            {
                if (component is T found)
                {
                    return found;
                }
            }
            return default;
        }
    }

    public class AudioSource : Component
    {
        public float volume = 1;

        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }

    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }
    }

    public static class Time
    {
        public static float timeScale = 1;

        // The host runs 60 frames a second; the frame's time is scaled as Unity scales it.
        public static float deltaTime
        {
            get { return timeScale / 60f; }
        }
    }

    public static class Mathf
    {
        // A critically damped spring from current to target that reaches it in about smoothTime.
        public static float SmoothDamp(float current, float target, ref float currentVelocity, float smoothTime)
        {
            var omega = 2f / smoothTime;
            var dt = Time.deltaTime;
            var offset = current - target;
            var push = (currentVelocity + omega * offset) * dt;
            var decay = (float)Math.Exp(-omega * dt);
            currentVelocity = (currentVelocity - omega * push) * decay;
            return target + (offset + push) * decay;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public enum KeyCode
    {
        Escape
    }

    public static class Input
    {
        // The host adds the keys pressed in a frame and clears them after it.
        public static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();

        public static bool GetKeyDown(KeyCode key)
        {
            return keysDown.Contains(key);
        }
    }

    public static class Application
    {
        public static void Quit()
        {
            Environment.Exit(0);
        }
    }

    public class AsyncOperation
    {
        public AsyncOperation(string sceneName)
        {
            this.sceneName = sceneName;
        }

        // There is no scene to read here, so the load is done at once.
        public float progress
        {
            get { return 1; }
        }

        public bool allowSceneActivation { get; set; }

        // The scene asked for, for the host to show.
        public string sceneName { get; }
    }

    namespace SceneManagement
    {
        public static class SceneManager
        {
            public static AsyncOperation LoadSceneAsync(string sceneName)
            {
                return new AsyncOperation(sceneName);
            }
        }
    }
}
