// Stand-in for Unity's built-in components, assets and script attributes: not Unity, the members that
// the game calls. No physics, renderer or sound is rebuilt: a trigger or collision reaches a script
// through SendMessage, forces are not simulated, and a renderer counts as visible.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component { }

    public class Collision { }

    public enum RigidbodyConstraints { None }

    public class Rigidbody : Component
    {
        public bool useGravity = true;
        public RigidbodyConstraints constraints;
        public void AddForce(Vector3 force) { }
        public void AddForce(float x, float y, float z) { }
        public void AddTorque(float x, float y, float z) { }
    }

    public class Camera : Component
    {
        /// <summary>The camera tagged "MainCamera".</summary>
        public static Camera main => GameObject.FindGameObjectsWithTag("MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c);
    }

    public class Material : Object
    {
        public int renderQueue = 2000;
    }

    public class Renderer : Component
    {
        public bool isVisible = true;
        public Material[] sharedMaterials = new Material[0];
        public Material sharedMaterial => sharedMaterials.FirstOrDefault();
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public void Play(bool withChildren) => isPlaying = true;
        public void Stop(bool withChildren) => isPlaying = false;
    }

    public class Animator : Component
    {
        readonly Dictionary<string, float> parameters = new Dictionary<string, float>();
        public void SetInteger(string name, int value) => parameters[name] = value;
        public void SetFloat(string name, float value) => parameters[name] = value;
        public int GetInteger(string name) => (int)GetFloat(name);
        public float GetFloat(string name) => parameters.TryGetValue(name, out var v) ? v : 0;
    }

    public class Animation : Component
    {
        string playing;
        public void CrossFade(string animation) => playing = animation;
        public bool Play(string animation)
        {
            playing = animation;
            return true;
        }
        public bool IsPlaying(string name) => playing == name;
    }

    public class AudioClip : Object { }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public void Play() { }
    }

    public class Sprite : Object { }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    public class SerializeField : Attribute { }

    public class ExecuteInEditMode : Attribute { }

    public class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName) { }
    }

    /// <summary>AddComponent adds the required component first when the object lacks it.</summary>
    public class RequireComponent : Attribute
    {
        public readonly Type type;
        public RequireComponent(Type requiredComponent) => type = requiredComponent;
    }
}
