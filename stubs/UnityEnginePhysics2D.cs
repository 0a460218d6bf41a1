// Stand-in for the Unity engine's 2D physics (UnityEngine): bodies and box colliders (a capsule as its box), gravity,
// impulses, torque, solid contact with friction, sleep, and trigger enter, stay and exit messages.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum ForceMode2D
    {
        Force,
        Impulse
    }

    public class PhysicsMaterial2D : Object
    {
        public float friction = 0.4f;
    }

    public class Rigidbody2D : Component
    {
        public float mass = 1;
        public float gravityScale = 1;
        public bool isKinematic;
        public Vector2 velocity;
        public float angularVelocity;
        public PhysicsMaterial2D sharedMaterial;
        [NonSerialized] internal bool bSleeping;
        [NonSerialized] internal float fStillTime;
        [NonSerialized] float fRotation;

        /// <summary>
        /// Degrees about z, not wrapped; it follows the transform when something else has turned it.
        /// </summary>
        public float rotation
        {
            get
            {
                float fDiff = ((transform.eulerAngles.z - fRotation) % 360 + 360) % 360;
                if (fDiff > 0.01f && fDiff < 359.99f)
                {
                    fRotation = transform.eulerAngles.z;
                }
                return fRotation;
            }
            set
            {
                fRotation = value;
                transform.rotation = Quaternion.Euler(0, 0, value);
            }
        }

        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force)
        {
            velocity += force * (mode == ForceMode2D.Impulse ? 1 : Engine.FIXED_TIME) / mass;
            WakeUp();
        }

        /// <summary>
        /// Angular velocity, in degrees a second, gains torque / mass.
        /// </summary>
        public void AddTorque(float torque)
        {
            angularVelocity += torque / mass;
            WakeUp();
        }

        public void Sleep()
        {
            bSleeping = true;
            velocity = Vector2.zero;
            angularVelocity = 0;
        }

        public bool IsSleeping() { return bSleeping; }

        void WakeUp()
        {
            bSleeping = false;
            fStillTime = 0;
        }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;
        public Vector2 size = Vector2.one;
        public PhysicsMaterial2D sharedMaterial;

        public Rigidbody2D attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                {
                    Rigidbody2D rb = t.GetComponent<Rigidbody2D>();
                    if (rb != null)
                    {
                        return rb;
                    }
                }
                return null;
            }
        }

        internal void Bounds(out Vector2 min, out Vector2 max)
        {
            Vector3 s = transform.lossyScale;
            Vector2 c = transform.position + Vector3.Scale(offset, s);
            Vector2 half = new Vector2(Math.Abs(size.x * s.x) / 2, Math.Abs(size.y * s.y) / 2);
            min = c - half;
            max = c + half;
        }
    }

    public class BoxCollider2D : Collider2D
    {
    }

    public class CapsuleCollider2D : Collider2D
    {
    }

    internal static class Physics2D
    {
        const float GRAVITY = -9.81f;
        static HashSet<(Collider2D, Collider2D)> setTouching = new HashSet<(Collider2D, Collider2D)>();

        internal static void Step(float dt)
        {
            List<Collider2D> lstCols = new List<Collider2D>();
            List<Rigidbody2D> lstBodies = new List<Rigidbody2D>();
            // Kinematic bodies are left out, so their velocity never moves them here, unlike
            // Unity, where a kinematic body still moves by its velocity.
            foreach (Component c in Engine.lstComponents)
            {
                if (c is Collider2D col && col.bLive)
                {
                    lstCols.Add(col);
                }
                else if (c is Rigidbody2D rb && rb.bLive && !rb.isKinematic && !rb.bSleeping)
                {
                    lstBodies.Add(rb);
                }
            }
            foreach (Rigidbody2D rb in lstBodies)
            {
                rb.velocity.y += GRAVITY * rb.gravityScale * dt;
                Vector3 move = new Vector3(rb.velocity.x * dt, rb.velocity.y * dt, 0);
                rb.transform.position += move;
                rb.rotation += rb.angularVelocity * dt;
                foreach (Collider2D own in lstCols)
                {
                    if (own.isTrigger || own.attachedRigidbody != rb)
                    {
                        continue;
                    }
                    foreach (Collider2D other in lstCols)
                    {
                        // Only colliders without a body block a moving body, so two bodies pass
                        // through each other and no OnCollisionEnter2D message is sent, unlike
                        // Unity, where dynamic bodies collide and get collision messages.
                        if (!other.isTrigger && other.attachedRigidbody == null)
                        {
                            Resolve(rb, own, other, move);
                        }
                    }
                }
                if (rb.velocity.magnitude < 0.1f && Math.Abs(rb.angularVelocity) < 5)
                {
                    rb.fStillTime += dt;
                    if (rb.fStillTime >= 0.5f)
                    {
                        rb.Sleep();
                    }
                }
                else
                {
                    rb.fStillTime = 0;
                }
            }
            SendTriggers(lstCols);
        }

        /// <summary>
        /// Pushes the body out along the side it came in by, else the shallower one; the speed into the other
        /// collider is lost, and friction takes from the speed along it.
        /// </summary>
        static void Resolve(Rigidbody2D rb, Collider2D own, Collider2D other, Vector3 move)
        {
            own.Bounds(out Vector2 aMin, out Vector2 aMax);
            other.Bounds(out Vector2 bMin, out Vector2 bMax);
            float fPenX = Math.Min(aMax.x - bMin.x, bMax.x - aMin.x);
            float fPenY = Math.Min(aMax.y - bMin.y, bMax.y - aMin.y);
            if (fPenX <= 0 || fPenY <= 0)
            {
                return;
            }
            bool bFromY = aMin.y - move.y >= bMax.y - 1e-3f || aMax.y - move.y <= bMin.y + 1e-3f;
            bool bFromX = aMin.x - move.x >= bMax.x - 1e-3f || aMax.x - move.x <= bMin.x + 1e-3f;
            bool bAlongY = bFromY || (!bFromX && fPenY <= fPenX);
            Vector2 n = bAlongY ? new Vector2(0, aMin.y + aMax.y > bMin.y + bMax.y ? 1 : -1) : new Vector2(aMin.x + aMax.x > bMin.x + bMax.x ? 1 : -1, 0);
            float fDepth = bAlongY ? fPenY : fPenX;
            rb.transform.position += new Vector3(n.x * fDepth, n.y * fDepth, 0);
            float vn = rb.velocity.x * n.x + rb.velocity.y * n.y;
            if (vn < 0)
            {
                rb.velocity -= n * vn;
                // The first material found is used as it stands, whereas Unity combines the two
                // colliders' friction by their geometric mean.
                float fFriction = (own.sharedMaterial ?? rb.sharedMaterial ?? other.sharedMaterial)?.friction ?? 0.4f;
                Vector2 t = new Vector2(-n.y, n.x);
                float vt = rb.velocity.x * t.x + rb.velocity.y * t.y;
                rb.velocity -= t * (Math.Sign(vt) * Math.Min(Math.Abs(vt), -vn * fFriction));
                rb.angularVelocity *= 1 - Math.Min(1, fFriction);
            }
        }

        /// <summary>
        /// A pair counts when one side is a trigger and at least one has a body; both objects get the message.
        /// </summary>
        static void SendTriggers(List<Collider2D> lstCols)
        {
            HashSet<(Collider2D, Collider2D)> setNow = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < lstCols.Count; i++)
            {
                Collider2D a = lstCols[i];
                Rigidbody2D rbA = a.attachedRigidbody;
                if (rbA == null)
                {
                    continue;
                }
                for (int j = 0; j < lstCols.Count; j++)
                {
                    Collider2D b = lstCols[j];
                    Rigidbody2D rbB = b.attachedRigidbody;
                    if ((a.isTrigger || b.isTrigger) && rbB != rbA && (rbB == null || j > i) && Overlap(a, b))
                    {
                        setNow.Add((a, b));
                    }
                }
            }
            foreach ((Collider2D, Collider2D) pair in setNow)
            {
                Send(pair, setTouching.Contains(pair) ? "OnTriggerStay2D" : "OnTriggerEnter2D");
            }
            foreach ((Collider2D, Collider2D) pair in setTouching)
            {
                if (!setNow.Contains(pair))
                {
                    Send(pair, "OnTriggerExit2D");
                }
            }
            setTouching = setNow;
        }

        static bool Overlap(Collider2D a, Collider2D b)
        {
            a.Bounds(out Vector2 aMin, out Vector2 aMax);
            b.Bounds(out Vector2 bMin, out Vector2 bMax);
            return aMin.x < bMax.x && bMin.x < aMax.x && aMin.y < bMax.y && bMin.y < aMax.y;
        }

        static void Send((Collider2D a, Collider2D b) pair, string strMessage)
        {
            if (!pair.a.bDestroyed && pair.a.gameObject.activeInHierarchy)
            {
                pair.a.gameObject.SendMessage(strMessage, pair.b);
            }
            if (!pair.b.bDestroyed && pair.b.gameObject.activeInHierarchy)
            {
                pair.b.gameObject.SendMessage(strMessage, pair.a);
            }
        }
    }
}
