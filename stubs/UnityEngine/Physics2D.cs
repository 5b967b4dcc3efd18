// Stand-in for Unity's 2D physics: bodies and colliders hold their data, and the host delivers
// contacts (there is no simulation). A contact is sent as OnCollisionEnter2D/Exit2D, or as
// OnTriggerEnter2D/Exit2D when either collider is a trigger, to both objects.
using System.Collections.Generic;

namespace UnityEngine
{
    public class PhysicsMaterial2D : Object { }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float rotation;
        public bool isKinematic;
        /// <summary>Stand-in-only: the forces added, in order.</summary>
        public readonly List<Vector2> addedForces = new List<Vector2>();
        public float addedTorque;

        public void AddForce(Vector2 force) { addedForces.Add(force); }
        public void AddForceAtPosition(Vector2 force, Vector2 position) { addedForces.Add(force); }
        public void AddTorque(float torque) { addedTorque += torque; }
        public void MovePosition(Vector2 position) { transform.position = new Vector3(position.x, position.y, transform.position.z); }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public PhysicsMaterial2D sharedMaterial;
        public bool IsTouching(Collider2D other) { return Physics2D.touching.Contains((this, other)); }
    }

    public class BoxCollider2D : Collider2D { }
    public class CircleCollider2D : Collider2D { }

    public class Collision2D
    {
        public Collider2D collider;
        public GameObject gameObject { get { return collider.gameObject; } }
        public Transform transform { get { return collider.transform; } }
    }

    public static class Physics2D
    {
        internal static readonly HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        /// <summary>Stand-in-only: the host reports that two colliders started touching.</summary>
        public static void BeginContact(Collider2D a, Collider2D b)
        {
            touching.Add((a, b));
            touching.Add((b, a));
            Deliver(a, b, "Enter");
        }

        /// <summary>Stand-in-only: the host reports that two colliders stopped touching.</summary>
        public static void EndContact(Collider2D a, Collider2D b)
        {
            touching.Remove((a, b));
            touching.Remove((b, a));
            Deliver(a, b, "Exit");
        }

        static void Deliver(Collider2D a, Collider2D b, string phase)
        {
            bool trigger = a.isTrigger || b.isTrigger;
            string message = (trigger ? "OnTrigger" : "OnCollision") + phase + "2D";
            if (a.gameObject.activeInHierarchy) Engine.Send(a.gameObject, message, trigger ? (object)b : new Collision2D { collider = b });
            if (b.gameObject.activeInHierarchy) Engine.Send(b.gameObject, message, trigger ? (object)a : new Collision2D { collider = a });
        }
    }
}
