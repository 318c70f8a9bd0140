// Stand-in for the Unity engine: scene objects and the components the game's scripts use.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class GameObject
    {
        public string name;
        public readonly Transform transform;
        readonly List<Component> components = new List<Component>();

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            foreach (Type type in components)
            {
                AddComponent(type);
            }
            Engine.objects.Add(this);
        }

        public Component AddComponent(Type type)
        {
            Component component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            if (component is MonoBehaviour)
            {
                Engine.asleep.Add((MonoBehaviour)component);
            }
            return component;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public T GetComponent<T>() where T : Component
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public AudioSource audio { get { return GetComponent<AudioSource>(); } }
        public Collider collider { get { return GetComponent<Collider>(); } }

        public static GameObject Find(string name)
        {
            return Engine.objects.Find(o => o.name == name);
        }

        /// <summary>
        /// Calls the named method, private ones included, on every script of this object.
        /// </summary>
        public void SendMessage(string methodName, object value = null)
        {
            // A method that no script has is skipped silently here, where Unity by default logs an
            // error that the message had no receiver.
            foreach (MonoBehaviour script in components.OfType<MonoBehaviour>().ToList())
            {
                Engine.Call(script, methodName, value);
            }
        }
    }

    public class Component
    {
        public GameObject gameObject { get; internal set; }
        public string name { get { return gameObject.name; } }
        public Transform transform { get { return gameObject.transform; } }
        public Rigidbody rigidbody { get { return gameObject.rigidbody; } }
        public Renderer renderer { get { return gameObject.renderer; } }
        public AudioSource audio { get { return gameObject.audio; } }
    }

    public class MonoBehaviour : Component
    {
        public void Invoke(string methodName, float time)
        {
            Engine.invokes.Add(new Engine.Pending { script = this, method = methodName, time = Engine.now + time });
        }

        public void CancelInvoke()
        {
            Engine.invokes.RemoveAll(p => p.script == this);
        }
    }

    /// <summary>
    /// Has no parent, so local and world values are the same; forward and right follow the y turn.
    /// </summary>
    public class Transform : Component
    {
        public Vector3 position;
        public Vector3 localScale = new Vector3(1, 1, 1);
        Vector3 angles;

        public Vector3 localEulerAngles
        {
            get { return angles; }
            set { angles = new Vector3(Wrap(value.x), Wrap(value.y), Wrap(value.z)); }
        }

        public Vector3 eulerAngles { get { return angles; } }

        /// <summary>
        /// Set-only in this stub; Unity's localRotation can also be read.
        /// </summary>
        public Quaternion localRotation { set { localEulerAngles = value.eulerAngles; } }

        /// <summary>
        /// Only the y angle counts here; in Unity forward and right also follow the x and z turns.
        /// </summary>
        public Vector3 forward { get { return new Vector3(Sin(angles.y), 0, Cos(angles.y)); } }
        public Vector3 right { get { return new Vector3(Cos(angles.y), 0, -Sin(angles.y)); } }

        public void Rotate(Vector3 eulerAngles)
        {
            localEulerAngles = angles + eulerAngles;
        }

        static float Wrap(float degrees) { return (degrees % 360 + 360) % 360; }
        static float Sin(float degrees) { return (float)Math.Sin(degrees * Math.PI / 180); }
        static float Cos(float degrees) { return (float)Math.Cos(degrees * Math.PI / 180); }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;

        /// <summary>
        /// A force on mass 1 over one 0.02 s physics step.
        /// </summary>
        public void AddForce(Vector3 force)
        {
            // The body here has no mass or gravity, and Engine.Frame moves it by velocity times
            // the frame time rather than in Unity's fixed physics steps.
            velocity += force * 0.02f;
        }
    }

    public class Collider : Component { }

    public class Renderer : Component
    {
        public Material material = new Material();
    }

    public class Material
    {
        public string name;
        public Color color = new Color(1, 1, 1, 1);
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();

        public void SetFloat(string propertyName, float value) { floats[propertyName] = value; }
        public float GetFloat(string propertyName) { return floats[propertyName]; }
    }

    public class AudioClip
    {
        public string name;
    }

    public class AudioSource : Component
    {
        public float volume = 1;
        /// <summary>
        /// The clip PlayOneShot was last given.
        /// </summary>
        public AudioClip lastClip;

        public void PlayOneShot(AudioClip clip) { lastClip = clip; }
    }

    /// <summary>
    /// Plays no clips: a trigger moves it at once to the state its transition leads to.
    /// </summary>
    public class Animator : Component
    {
        /// <summary>
        /// The state each trigger leads to, as the scene's controller has it.
        /// </summary>
        public readonly Dictionary<string, string> transitions = new Dictionary<string, string>();
        string state = "";

        public void SetTrigger(string name)
        {
            if (transitions.ContainsKey(name))
            {
                state = transitions[name];
            }
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo(state); }
    }

    public struct AnimatorStateInfo
    {
        readonly string name;

        public AnimatorStateInfo(string name) { this.name = name; }

        public bool IsName(string name) { return this.name == name; }
    }

    /// <summary>
    /// Holds no pixels: Graphics.Blit records what the image was drawn from.
    /// </summary>
    public class RenderTexture
    {
        public RenderTexture source;
        public Material material;
    }

    public static class Graphics
    {
        public static void Blit(RenderTexture source, RenderTexture dest, Material mat)
        {
            dest.source = source;
            dest.material = mat;
        }
    }

    public class ExecuteInEditMode : Attribute { }

    public class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName) { }
    }
}
