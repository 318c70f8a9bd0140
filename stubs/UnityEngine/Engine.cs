// Stand-in for the Unity engine's own part: the frame loop that wakes, starts and updates the
// scripts, moves rigidbodies, runs Invokes, draws OnGUI and loads levels. The host calls it once a
// frame, and hands in contacts, taps and camera renders as physics, input and cameras would.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal class Pending
        {
            public MonoBehaviour script;
            public string method;
            public float time;
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> asleep = new List<MonoBehaviour>();
        static readonly List<MonoBehaviour> awake = new List<MonoBehaviour>();
        internal static readonly List<Pending> invokes = new List<Pending>();
        internal static float now;
        internal static string levelToLoad;

        /// <summary>
        /// Runs one frame and returns the level a script loaded during it, else null. Loading ends
        /// the frame and destroys the scene's objects; the host then builds the named scene.
        /// </summary>
        public static string Frame(float deltaTime)
        {
            now += deltaTime;
            Time.deltaTime = deltaTime;
            List<MonoBehaviour> fresh = asleep.ToList();
            asleep.Clear();
            Each(fresh, "Awake");
            Each(fresh, "Start");
            awake.AddRange(fresh);
            Each(awake, "Update");
            foreach (GameObject o in objects)
            {
                Rigidbody body = o.rigidbody;
                if (body != null)
                {
                    o.transform.position += body.velocity * deltaTime;
                }
            }
            Pending due;
            while (levelToLoad == null && (due = invokes.Where(p => p.time <= now).OrderBy(p => p.time).FirstOrDefault()) != null)
            {
                invokes.Remove(due);
                Call(due.script, due.method);
            }
            Each(awake, "OnGUI");
            GUI.tap = null;
            string level = levelToLoad;
            if (level != null)
            {
                Clear();
            }
            return level;
        }

        /// <summary>
        /// Destroys every object of the scene, with their scripts and pending Invokes.
        /// </summary>
        public static void Clear()
        {
            objects.Clear();
            asleep.Clear();
            awake.Clear();
            invokes.Clear();
            levelToLoad = null;
        }

        /// <summary>
        /// Sends OnTriggerEnter, OnTriggerStay or OnTriggerExit to the scripts of both objects,
        /// each with the other's Collider.
        /// </summary>
        public static void Touch(string message, GameObject a, GameObject b)
        {
            a.SendMessage(message, b.collider);
            b.SendMessage(message, a.collider);
        }

        public static void Tap(float x, float y)
        {
            GUI.tap = new Vector2(x, y);
        }

        /// <summary>
        /// Renders the camera's image through the OnRenderImage of its scripts, in order.
        /// </summary>
        public static RenderTexture Render(GameObject camera)
        {
            RenderTexture image = new RenderTexture();
            foreach (MonoBehaviour effect in awake.Where(s => s.gameObject == camera && Find(s, "OnRenderImage") != null))
            {
                RenderTexture destination = new RenderTexture();
                Call(effect, "OnRenderImage", image, destination);
                image = destination;
            }
            return image;
        }

        static void Each(List<MonoBehaviour> scripts, string message)
        {
            foreach (MonoBehaviour script in scripts.ToList())
            {
                if (levelToLoad == null)
                {
                    Call(script, message);
                }
            }
        }

        static MethodInfo Find(MonoBehaviour script, string method)
        {
            return script.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        }

        /// <summary>
        /// Calls the method if the script has one, with the values when it takes them. An
        /// exception is logged and the frame goes on, as in the engine.
        /// </summary>
        internal static void Call(MonoBehaviour script, string method, params object[] values)
        {
            MethodInfo info = Find(script, method);
            if (info == null)
            {
                return;
            }
            try
            {
                info.Invoke(script, info.GetParameters().Length == 0 ? null : values);
            }
            catch (TargetInvocationException e)
            {
                Console.Error.WriteLine(script.GetType().Name + "." + method + ": " + e.InnerException.Message);
            }
        }
    }
}
