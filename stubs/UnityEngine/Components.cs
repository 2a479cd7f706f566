// Stand-in for the Unity engine: bodies, colliders, sprites, animators and the camera. There is no
// physics engine and no rendering: these only hold what the scripts set and read.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Nothing moves the transform and there is no gravity: the velocity is the scripts' result.
    /// </summary>
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float mass = 1;

        public void AddForce(Vector2 force) => velocity += force * 0.02f / mass;
    }

    /// <summary>
    /// A trigger box of the given size centred on its transform.
    /// </summary>
    public class Collider2D : Component
    {
        public Vector2 size = new Vector2(1, 1);

        internal bool Overlaps(Collider2D other)
        {
            Vector3 a = transform.position;
            Vector3 b = other.transform.position;
            return Math.Abs(a.x - b.x) * 2 < size.x + other.size.x && Math.Abs(a.y - b.y) * 2 < size.y + other.size.y;
        }
    }

    public static class Physics2D
    {
        /// <summary>
        /// Accepted and changes nothing, as there are no solid collisions.
        /// </summary>
        public static void IgnoreLayerCollision(int layer1, int layer2)
        {
        }
    }

    public class SpriteRenderer : Component
    {
        public bool flipX;
    }

    public class Animator : Component
    {
        Dictionary<string, object> parameters = new Dictionary<string, object>();

        public void SetBool(string name, bool value) => parameters[name] = value;

        public void SetFloat(string name, float value) => parameters[name] = value;

        public bool GetBool(string name) => parameters.TryGetValue(name, out object value) && (bool)value;

        public float GetFloat(string name) => parameters.TryGetValue(name, out object value) ? (float)value : 0;

        internal override Component Clone()
        {
            var copy = (Animator)base.Clone();
            copy.parameters = new Dictionary<string, object>(parameters);
            return copy;
        }
    }

    public class Camera : Component
    {
        /// <summary>
        /// The camera on the active object tagged "MainCamera".
        /// </summary>
        public static Camera main => Engine.objects.Where(gameObject => gameObject.activeInHierarchy && gameObject.CompareTag("MainCamera"))
            .Select(gameObject => gameObject.GetComponent<Camera>()).FirstOrDefault(camera => camera != null);
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    public class HideInInspector : Attribute
    {
    }
}
