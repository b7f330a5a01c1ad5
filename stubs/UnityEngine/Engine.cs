// Part of the stand-in of the Unity engine: the host's hook that runs one frame as the engine's player
// loop does (Start, FixedUpdate, one 2D physics step of boxes, Update), not an engine API.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        private const float FixedDeltaTime = 0.02f;
        private const float TouchGap = 0.02f;
        internal static readonly List<Object> destroyed = new List<Object>();
        internal static HashSet<(BoxCollider2D body, BoxCollider2D other)> touching = new HashSet<(BoxCollider2D, BoxCollider2D)>();

        public static void Frame()
        {
            List<MonoBehaviour> behaviours = GameObject.live.SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();
            foreach (MonoBehaviour behaviour in behaviours.Where(b => !b.started))
            {
                behaviour.started = true;
                Send(behaviour, "Start", null);
            }
            // FixedUpdate runs exactly once per frame here, whereas Unity runs it zero or more
            // times per frame to keep a fixed time step.
            behaviours.ForEach(b => Send(b, "FixedUpdate", null));
            PhysicsStep();
            behaviours.ForEach(b => Send(b, "Update", null));

            Input.pressed.Clear();
            foreach (Object obj in destroyed)
            {
                // Only GameObjects leave the scene here; a destroyed component stays attached,
                // unlike Unity, which removes it.
                GameObject.live.Remove(obj as GameObject);
            }
            destroyed.Clear();
            SceneManager.LoadPending();
        }

        private static void PhysicsStep()
        {
            List<BoxCollider2D> boxes = GameObject.live.Select(o => o.GetComponent<BoxCollider2D>()).Where(b => b != null).ToList();
            var now = new HashSet<(BoxCollider2D body, BoxCollider2D other)>();
            foreach (Rigidbody2D rb in GameObject.live.Select(o => o.GetComponent<Rigidbody2D>()).Where(r => r != null).ToList())
            {
                BoxCollider2D body = rb.GetComponent<BoxCollider2D>();
                Transform t = rb.transform;
                // Bodies move by velocity alone. No gravity is added, unlike a Unity Rigidbody2D,
                // whose gravity scale is 1 by default. Velocity is also left as it is after a
                // push-out.
                t.position = new Vector3(t.position.x + rb.velocity.x * FixedDeltaTime, t.position.y + rb.velocity.y * FixedDeltaTime, t.position.z);

                // Pushed out of each solid box along the axis of least overlap.
                foreach (BoxCollider2D other in boxes.Where(b => b != body && !b.isTrigger))
                {
                    Vector2 overlap = Overlap(body, other);
                    Vector3 o = other.transform.position;
                    if (overlap.x > 0 && overlap.y > 0 && overlap.x < overlap.y)
                    {
                        t.position.x = o.x + Side(t.position.x - o.x) * (body.size.x + other.size.x) / 2;
                    }
                    else if (overlap.x > 0 && overlap.y > 0)
                    {
                        t.position.y = o.y + Side(t.position.y - o.y) * (body.size.y + other.size.y) / 2;
                    }
                }

                // Touching within the engine's two default contact offsets.
                foreach (BoxCollider2D other in boxes.Where(b => b != body))
                {
                    Vector2 overlap = Overlap(body, other);
                    if (overlap.x > -TouchGap && overlap.y > -TouchGap)
                    {
                        now.Add((body, other));
                    }
                }
            }

            foreach ((BoxCollider2D body, BoxCollider2D other) in touching.Where(p => !now.Contains(p)))
            {
                if (other.isTrigger)
                {
                    SendAll(body.gameObject, "OnTriggerExit2D", other);
                    SendAll(other.gameObject, "OnTriggerExit2D", body);
                }
                else
                {
                    SendAll(body.gameObject, "OnCollisionExit2D", new Collision2D(other.transform));
                }
            }
            foreach ((BoxCollider2D body, BoxCollider2D other) in now)
            {
                string phase = touching.Contains((body, other)) ? "Stay" : "Enter";
                if (other.isTrigger)
                {
                    SendAll(body.gameObject, "OnTrigger" + phase + "2D", other);
                    SendAll(other.gameObject, "OnTrigger" + phase + "2D", body);
                    continue;
                }
                // The normal points from the other box to the body along the touching axis.
                Vector2 overlap = Overlap(body, other);
                Vector3 b = body.transform.position;
                Vector3 o = other.transform.position;
                ContactPoint2D contact = new ContactPoint2D();
                contact.normal = overlap.x < overlap.y ? new Vector2(Side(b.x - o.x), 0) : new Vector2(0, Side(b.y - o.y));
                SendAll(body.gameObject, "OnCollision" + phase + "2D", new Collision2D(other.transform, contact));
            }
            touching = now;
        }

        // How far two boxes overlap on each axis; negative is the gap between them.
        private static Vector2 Overlap(BoxCollider2D a, BoxCollider2D b)
        {
            Vector3 pa = a.transform.position;
            Vector3 pb = b.transform.position;
            return new Vector2((a.size.x + b.size.x) / 2 - Math.Abs(pa.x - pb.x), (a.size.y + b.size.y) / 2 - Math.Abs(pa.y - pb.y));
        }

        private static float Side(float difference)
        {
            return difference < 0 ? -1 : 1;
        }

        private static void SendAll(GameObject target, string message, object argument)
        {
            foreach (MonoBehaviour behaviour in target.components.OfType<MonoBehaviour>().ToList())
            {
                Send(behaviour, message, argument);
            }
        }

        // Messages are found by name, private or not, as the engine does.
        private static void Send(MonoBehaviour behaviour, string message, object argument)
        {
            MethodInfo method = behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            method?.Invoke(behaviour, method.GetParameters().Length == 0 ? null : new[] { argument });
        }
    }
}
