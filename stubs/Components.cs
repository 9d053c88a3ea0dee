// Stand-in for UnityEngine's parts that only hold values: renderers, Sprite, Canvas, audio,
// Animator (prints its bools and triggers), StateMachineBehaviour and Camera.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Imitates Unity renderers, sprites, audio, Animator and Camera, mostly as plain value
    /// holders.
    /// </summary>
    public class Renderer : Component
    {
        public int sortingOrder;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
    }

    public class MeshRenderer : Renderer
    {
    }

    public class ParticleSystemRenderer : Renderer
    {
    }

    public class Sprite : Object
    {
    }

    public class Canvas : Component
    {
        public int sortingOrder;
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public bool mute;

        /// <summary>
        /// Play does nothing in this stub, unlike Unity, which plays the clip.
        /// </summary>
        public void Play()
        {
        }
    }

    public class Animator : Component
    {
        [NonSerialized]
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        [NonSerialized]
        string trigger;

        // The trigger set last (the stand-in's own, for the host and tests).
        public string lastTrigger
        {
            get { return trigger; }
        }

        public void SetBool(string name, bool value)
        {
            bools[name] = value;
            Console.WriteLine(gameObject.name + " " + name + "=" + value);
        }

        public bool GetBool(string name)
        {
            return bools.TryGetValue(name, out bool value) && value;
        }

        public void SetTrigger(string name)
        {
            trigger = name;
            Console.WriteLine(gameObject.name + " " + name);
        }
    }

    public struct AnimatorStateInfo
    {
    }

    public abstract class StateMachineBehaviour : Object
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
        }
    }

    public class Camera : Component
    {
        public static Camera main
        {
            get
            {
                foreach (GameObject go in StandIn.objects)
                {
                    if (go.activeInHierarchy && go.GetComponent<Camera>() != null)
                    {
                        return go.GetComponent<Camera>();
                    }
                }
                return null;
            }
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            // Returns the position unchanged, unlike Unity, which converts it through the camera's
            // projection.
            return position;
        }
    }
}
