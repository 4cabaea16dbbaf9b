// Stand-in for the Box2DX physics library, which no package registry serves. A plain 2D
// rigid-body world written from the game's own calls: circle and box shapes, circle-box and
// circle-circle contacts with restitution and friction, revolute joints, and a contact
// listener that hears every touching pair after each step. Units are the game's own (pixels,
// seconds, Y up). Box-box pairs do not collide here.
using System;
using System.Collections.Generic;
using Box2DX.Collision;
using Box2DX.Common;

namespace Box2DX { }
namespace Box2DX.Controllers { }
namespace Box2DX.Joints { }

namespace Box2DX.Common
{
    public struct Vec2
    {
        public float X, Y;

        public Vec2(float x, float y) { X = x; Y = y; }

        public float Length() { return (float)Math.Sqrt(X * X + Y * Y); }

        public static Vec2 operator +(Vec2 a, Vec2 b) { return new Vec2(a.X + b.X, a.Y + b.Y); }
        public static Vec2 operator -(Vec2 a, Vec2 b) { return new Vec2(a.X - b.X, a.Y - b.Y); }
        public static Vec2 operator -(Vec2 a) { return new Vec2(-a.X, -a.Y); }
        public static Vec2 operator *(float s, Vec2 a) { return new Vec2(s * a.X, s * a.Y); }

        internal static float Dot(Vec2 a, Vec2 b) { return a.X * b.X + a.Y * b.Y; }
        internal static float Cross(Vec2 a, Vec2 b) { return a.X * b.Y - a.Y * b.X; }
        /// <summary>The velocity w x r of a point at r on a body turning at w.</summary>
        internal static Vec2 Cross(float w, Vec2 r) { return new Vec2(-w * r.Y, w * r.X); }
        internal Vec2 Rotate(float angle)
        {
            float c = (float)Math.Cos(angle), s = (float)Math.Sin(angle);
            return new Vec2(c * X - s * Y, s * X + c * Y);
        }
    }
}

namespace Box2DX.Collision
{
    public struct AABB
    {
        public Vec2 LowerBound, UpperBound;
    }

    /// <summary>Two shapes touch when each one's category is in the other's mask.</summary>
    public struct FilterData
    {
        public ushort CategoryBits, MaskBits;
    }

    public class ShapeDef
    {
        /// <summary>A body whose shapes all have zero density is static.</summary>
        public float Density;
        public float Friction = 0.2f;
        public float Restitution;
        public FilterData Filter = new FilterData { CategoryBits = 1, MaskBits = 0xFFFF };
    }

    public class CircleDef : ShapeDef
    {
        public float Radius = 1;
    }

    public class PolygonDef : ShapeDef
    {
        internal float HalfWidth, HalfHeight;

        /// <summary>A box centred on the body, 2 hx wide and 2 hy high.</summary>
        public void SetAsBox(float hx, float hy) { HalfWidth = hx; HalfHeight = hy; }
    }

    public class Shape
    {
        internal Box2DX.Dynamics.Body Body;
        internal ShapeDef Def;
        internal float Radius;                 // circles only
        internal float HalfWidth, HalfHeight;  // boxes only
        internal bool IsCircle { get { return Def is CircleDef; } }
        internal float BoundingRadius
        {
            get { return IsCircle ? Radius : (float)Math.Sqrt(HalfWidth * HalfWidth + HalfHeight * HalfHeight); }
        }

        public Box2DX.Dynamics.Body GetBody() { return Body; }
    }
}

namespace Box2DX.Dynamics
{
    public class BodyDef
    {
        public Vec2 Position;
        public bool FixedRotation;
    }

    public class JointEdge
    {
        public Joint Joint;
        public JointEdge Next;
    }

    public class Body
    {
        internal World World;
        internal int Id;
        internal Body Prev, Next;
        internal readonly List<Shape> Shapes = new List<Shape>();
        internal readonly List<Joint> Joints = new List<Joint>();
        internal Vec2 Position, Velocity;
        internal float Angle, AngularVelocity;
        internal float InvMass, InvInertia;
        internal bool FixedRotation, Sleeping, Destroyed;
        object userData;

        /// <summary>Static, or frozen by PutToSleep: nothing moves it this step.</summary>
        internal bool Frozen { get { return InvMass == 0 || Sleeping; } }
        /// <summary>The inverse mass and inertia a solver sees: zero while the body is frozen.</summary>
        internal float SolverInvMass { get { return Frozen ? 0 : InvMass; } }
        internal float SolverInvInertia { get { return Frozen ? 0 : InvInertia; } }

        public Shape CreateShape(ShapeDef def)
        {
            Shape shape = new Shape { Body = this, Def = def };
            if (def is CircleDef circle) shape.Radius = circle.Radius;
            if (def is PolygonDef box) { shape.HalfWidth = box.HalfWidth; shape.HalfHeight = box.HalfHeight; }
            Shapes.Add(shape);
            return shape;
        }

        /// <summary>Mass and rotational inertia about the body origin from the shapes' densities.</summary>
        public void SetMassFromShapes()
        {
            float mass = 0, inertia = 0;
            foreach (Shape s in Shapes)
            {
                if (s.IsCircle)
                {
                    float m = s.Def.Density * (float)Math.PI * s.Radius * s.Radius;
                    mass += m;
                    inertia += 0.5f * m * s.Radius * s.Radius;
                }
                else
                {
                    float w = 2 * s.HalfWidth, h = 2 * s.HalfHeight, m = s.Def.Density * w * h;
                    mass += m;
                    inertia += m * (w * w + h * h) / 12;
                }
            }
            InvMass = mass > 0 ? 1 / mass : 0;
            InvInertia = inertia > 0 && !FixedRotation ? 1 / inertia : 0;
        }

        public Vec2 GetPosition() { return Position; }
        public float GetAngle() { return Angle; }
        public Vec2 GetLinearVelocity() { return Velocity; }
        public void SetLinearVelocity(Vec2 v) { Velocity = v; }
        public float GetAngularVelocity() { return AngularVelocity; }
        public void SetAngularVelocity(float w) { AngularVelocity = w; }
        public Vec2 GetWorldCenter() { return Position; }
        /// <summary>
        /// The centre here is always the body origin. In Box2DX, GetWorldCenter and GetLocalCenter
        /// give the centre of mass, which differs when shapes are off-centre.
        /// </summary>
        public Vec2 GetLocalCenter() { return new Vec2(0, 0); }
        public Vec2 GetLocalPoint(Vec2 worldPoint) { return (worldPoint - Position).Rotate(-Angle); }

        public bool SetXForm(Vec2 position, float angle)
        {
            // This always returns true. Box2DX instead returns false and leaves the body alone
            // when it is frozen outside the world bounds.
            Position = position;
            Angle = angle;
            return true;
        }

        public object GetUserData() { return userData; }
        public void SetUserData(object data) { userData = data; }
        public Body GetNext() { return Next; }

        /// <summary>Changes the velocity by impulse over mass, and the spin by the impulse's moment.</summary>
        public void ApplyImpulse(Vec2 impulse, Vec2 point)
        {
            // Box2DX wakes a sleeping body before applying the impulse; this leaves Sleeping as it
            // is, so a sleeping body keeps the new velocity without moving.
            if (InvMass == 0) return;
            Velocity = Velocity + InvMass * impulse;
            AngularVelocity += InvInertia * Vec2.Cross(point - Position, impulse);
        }

        public JointEdge GetJointList()
        {
            JointEdge first = null;
            for (int i = Joints.Count - 1; i >= 0; i--)
            {
                first = new JointEdge { Joint = Joints[i], Next = first };
            }
            return first;
        }

        public void PutToSleep() { Sleeping = true; }
        public void WakeUp() { Sleeping = false; }
    }

    public abstract class JointDef
    {
        public Body Body1, Body2;
    }

    public class RevoluteJointDef : JointDef
    {
        public Vec2 LocalAnchor1, LocalAnchor2;

        /// <summary>Joins the two bodies at one world point.</summary>
        public void Initialize(Body body1, Body body2, Vec2 anchor)
        {
            Body1 = body1;
            Body2 = body2;
            LocalAnchor1 = body1.GetLocalPoint(anchor);
            LocalAnchor2 = body2.GetLocalPoint(anchor);
        }
    }

    public abstract class Joint
    {
        internal Body Body1, Body2;
        internal abstract void SolveVelocity();
        internal abstract void SolvePosition();
    }

    /// <summary>Keeps an anchor point of each body at the same place; the bodies turn freely about it.</summary>
    public class RevoluteJoint : Joint
    {
        internal Vec2 LocalAnchor1, LocalAnchor2;

        /// <summary>The anchors' arms, and the inverse of the 2x2 effective mass (0 when neither body moves).</summary>
        void Prepare(out Vec2 r1, out Vec2 r2, out float k11, out float k12, out float k22)
        {
            r1 = LocalAnchor1.Rotate(Body1.Angle);
            r2 = LocalAnchor2.Rotate(Body2.Angle);
            float m1 = Body1.SolverInvMass, i1 = Body1.SolverInvInertia;
            float m2 = Body2.SolverInvMass, i2 = Body2.SolverInvInertia;
            float a = m1 + m2 + i1 * r1.Y * r1.Y + i2 * r2.Y * r2.Y;
            float b = -i1 * r1.X * r1.Y - i2 * r2.X * r2.Y;
            float d = m1 + m2 + i1 * r1.X * r1.X + i2 * r2.X * r2.X;
            float det = a * d - b * b;
            if (det == 0) { k11 = k12 = k22 = 0; return; }
            k11 = d / det; k12 = -b / det; k22 = a / det;
        }

        void Apply(Vec2 r1, Vec2 r2, Vec2 impulse, bool toVelocity)
        {
            foreach (var (body, r, sign) in new[] { (Body1, r1, -1f), (Body2, r2, 1f) })
            {
                Vec2 dv = sign * body.SolverInvMass * impulse;
                float dw = sign * body.SolverInvInertia * Vec2.Cross(r, impulse);
                if (toVelocity) { body.Velocity = body.Velocity + dv; body.AngularVelocity += dw; }
                else { body.Position = body.Position + dv; body.Angle += dw; }
            }
        }

        internal override void SolveVelocity()
        {
            Prepare(out Vec2 r1, out Vec2 r2, out float k11, out float k12, out float k22);
            Vec2 cdot = Body2.Velocity + Vec2.Cross(Body2.AngularVelocity, r2) - Body1.Velocity - Vec2.Cross(Body1.AngularVelocity, r1);
            Apply(r1, r2, new Vec2(-(k11 * cdot.X + k12 * cdot.Y), -(k12 * cdot.X + k22 * cdot.Y)), true);
        }

        internal override void SolvePosition()
        {
            Prepare(out Vec2 r1, out Vec2 r2, out float k11, out float k12, out float k22);
            Vec2 c = Body2.Position + r2 - Body1.Position - r1;
            Apply(r1, r2, new Vec2(-(k11 * c.X + k12 * c.Y), -(k12 * c.X + k22 * c.Y)), false);
        }
    }

    public abstract class ContactListener
    {
        /// <summary>
        /// Step here calls only Result. Add, Persist and Remove are never called, while Box2DX
        /// calls them as contact points begin, continue and end.
        /// </summary>
        public virtual void Add(ContactPoint point) { }
        public virtual void Persist(ContactPoint point) { }
        public virtual void Remove(ContactPoint point) { }
        public virtual void Result(ContactResult point) { }
    }

    public class ContactPoint
    {
    }

    /// <summary>A touching pair after a step; Normal is the unit normal from Shape1 towards Shape2.</summary>
    public class ContactResult
    {
        public Shape Shape1, Shape2;
        public Vec2 Normal;
    }

    public class World
    {
        const float Slop = 0.5f;
        Body bodyList;
        int bodyCount, bodyIds;
        readonly List<Joint> joints = new List<Joint>();
        ContactListener listener;

        class Contact
        {
            public Shape Shape1, Shape2;
            public Vec2 Normal, Point;
            public float Depth, Bounce, NormalImpulse, TangentImpulse;
        }

        public Vec2 Gravity { get; set; }

        public World(AABB worldAABB, Vec2 gravity, bool doSleep)
        {
            // worldAABB and doSleep are ignored here: no bounds freeze bodies that leave them, and
            // nothing falls asleep on its own. In Box2DX the bounds limit the broad-phase and
            // doSleep lets resting bodies sleep.
            Gravity = gravity;
        }

        public Body CreateBody(BodyDef def)
        {
            Body body = new Body { World = this, Id = ++bodyIds, Position = def.Position, FixedRotation = def.FixedRotation, Next = bodyList };
            if (bodyList != null) bodyList.Prev = body;
            bodyList = body;
            bodyCount++;
            return body;
        }

        /// <summary>Removes the body and its joints; a body already removed is left alone.</summary>
        public void DestroyBody(Body body)
        {
            if (body.Destroyed || body.World != this) return;
            foreach (Joint j in body.Joints.ToArray()) DestroyJoint(j);
            if (body.Prev != null) body.Prev.Next = body.Next; else bodyList = body.Next;
            if (body.Next != null) body.Next.Prev = body.Prev;
            body.Destroyed = true;
            bodyCount--;
        }

        public Joint CreateJoint(JointDef def)
        {
            // Only revolute joints can be built here; any other JointDef throws
            // InvalidCastException, while Box2DX builds every joint kind.
            RevoluteJointDef rjd = (RevoluteJointDef)def;
            RevoluteJoint joint = new RevoluteJoint { Body1 = def.Body1, Body2 = def.Body2, LocalAnchor1 = rjd.LocalAnchor1, LocalAnchor2 = rjd.LocalAnchor2 };
            joints.Add(joint);
            def.Body1.Joints.Add(joint);
            def.Body2.Joints.Add(joint);
            return joint;
        }

        public void DestroyJoint(Joint joint)
        {
            joints.Remove(joint);
            joint.Body1.Joints.Remove(joint);
            joint.Body2.Joints.Remove(joint);
        }

        public Body GetBodyList() { return bodyList; }
        public int GetBodyCount() { return bodyCount; }
        public void SetContactListener(ContactListener listener) { this.listener = listener; }

        static bool Filtered(Shape a, Shape b)
        {
            return (a.Def.Filter.CategoryBits & b.Def.Filter.MaskBits) == 0 || (b.Def.Filter.CategoryBits & a.Def.Filter.MaskBits) == 0;
        }

        /// <summary>Circle against box, or circle against circle; null when apart or for two boxes.</summary>
        static Contact Collide(Shape a, Shape b)
        {
            if (!a.IsCircle && !b.IsCircle) return null;
            if (a.IsCircle && !b.IsCircle) { Shape t = a; a = b; b = t; }
            Vec2 pa = a.Body.Position, pb = b.Body.Position;
            if (a.IsCircle)
            {
                Vec2 d = pb - pa;
                float dist = d.Length();
                if (dist >= a.Radius + b.Radius) return null;
                Vec2 n = dist > 0 ? (1 / dist) * d : new Vec2(0, 1);
                return new Contact { Shape1 = a, Shape2 = b, Normal = n, Point = pa + a.Radius * n, Depth = a.Radius + b.Radius - dist };
            }
            // Box a against circle b, in the box's own frame.
            Vec2 c = (pb - pa).Rotate(-a.Body.Angle);
            Vec2 q = new Vec2(Math.Clamp(c.X, -a.HalfWidth, a.HalfWidth), Math.Clamp(c.Y, -a.HalfHeight, a.HalfHeight));
            Vec2 local;
            float depth;
            if (q.X == c.X && q.Y == c.Y)
            {
                float dx = a.HalfWidth - Math.Abs(c.X), dy = a.HalfHeight - Math.Abs(c.Y);
                local = dx < dy ? new Vec2(Math.Sign(c.X) >= 0 ? 1 : -1, 0) : new Vec2(0, Math.Sign(c.Y) >= 0 ? 1 : -1);
                depth = Math.Min(dx, dy) + b.Radius;
            }
            else
            {
                Vec2 d = c - q;
                float dist = d.Length();
                if (dist >= b.Radius) return null;
                local = (1 / dist) * d;
                depth = b.Radius - dist;
            }
            return new Contact { Shape1 = a, Shape2 = b, Normal = local.Rotate(a.Body.Angle), Point = pa + q.Rotate(a.Body.Angle), Depth = depth };
        }

        List<Contact> FindContacts()
        {
            var contacts = new List<Contact>();
            for (Body a = bodyList; a != null; a = a.Next)
            {
                if (a.Frozen || a.Shapes.TrueForAll(s => s.Def.Filter.MaskBits == 0)) continue;
                for (Body b = bodyList; b != null; b = b.Next)
                {
                    // A pair of moving bodies is taken once, from the newer of the two.
                    if (b == a || (!b.Frozen && b.Id > a.Id)) continue;
                    Vec2 gap = b.Position - a.Position;
                    foreach (Shape sa in a.Shapes)
                        foreach (Shape sb in b.Shapes)
                        {
                            if (Filtered(sa, sb)) continue;
                            float reach = sa.BoundingRadius + sb.BoundingRadius;
                            if (gap.X * gap.X + gap.Y * gap.Y >= reach * reach) continue;
                            Contact contact = Collide(sb, sa);
                            if (contact != null) contacts.Add(contact);
                        }
                }
            }
            return contacts;
        }

        static Vec2 PointVelocity(Body body, Vec2 point)
        {
            return body.Velocity + Vec2.Cross(body.AngularVelocity, point - body.Position);
        }

        static void ApplyContactImpulse(Contact c, Vec2 impulse)
        {
            foreach (var (body, sign) in new[] { (c.Shape1.Body, -1f), (c.Shape2.Body, 1f) })
            {
                body.Velocity = body.Velocity + (sign * body.SolverInvMass) * impulse;
                body.AngularVelocity += sign * body.SolverInvInertia * Vec2.Cross(c.Point - body.Position, impulse);
            }
        }

        static float EffectiveMass(Contact c, Vec2 dir)
        {
            float k = 0;
            foreach (Body body in new[] { c.Shape1.Body, c.Shape2.Body })
            {
                float rn = Vec2.Cross(c.Point - body.Position, dir);
                k += body.SolverInvMass + body.SolverInvInertia * rn * rn;
            }
            return k > 0 ? 1 / k : 0;
        }

        static float RelativeVelocity(Contact c, Vec2 dir)
        {
            return Vec2.Dot(PointVelocity(c.Shape2.Body, c.Point) - PointVelocity(c.Shape1.Body, c.Point), dir);
        }

        /// <summary>
        /// Moves awake dynamic bodies under gravity, resolves contacts and joints, then tells the
        /// contact listener about every pair that touched.
        /// </summary>
        public void Step(float dt, int velocityIterations, int positionIterations)
        {
            if (dt <= 0) return;
            for (Body b = bodyList; b != null; b = b.Next)
                if (!b.Frozen) b.Velocity = b.Velocity + dt * Gravity;

            List<Contact> contacts = FindContacts();
            foreach (Contact c in contacts)
            {
                float vn = RelativeVelocity(c, c.Normal);
                float e = Math.Max(c.Shape1.Def.Restitution, c.Shape2.Def.Restitution);
                c.Bounce = vn < -1 ? -e * vn : 0;
            }

            for (int it = 0; it < velocityIterations; it++)
            {
                foreach (Joint j in joints) j.SolveVelocity();
                foreach (Contact c in contacts)
                {
                    Vec2 t = new Vec2(-c.Normal.Y, c.Normal.X);
                    float friction = (float)Math.Sqrt(c.Shape1.Def.Friction * c.Shape2.Def.Friction);
                    float tangent = c.TangentImpulse - EffectiveMass(c, t) * RelativeVelocity(c, t);
                    tangent = Math.Clamp(tangent, -friction * c.NormalImpulse, friction * c.NormalImpulse);
                    ApplyContactImpulse(c, (tangent - c.TangentImpulse) * t);
                    c.TangentImpulse = tangent;

                    float normal = Math.Max(c.NormalImpulse - EffectiveMass(c, c.Normal) * (RelativeVelocity(c, c.Normal) - c.Bounce), 0);
                    ApplyContactImpulse(c, (normal - c.NormalImpulse) * c.Normal);
                    c.NormalImpulse = normal;
                }
            }

            for (Body b = bodyList; b != null; b = b.Next)
            {
                if (b.Frozen) continue;
                b.Position = b.Position + dt * b.Velocity;
                b.Angle += dt * b.AngularVelocity;
            }

            // At most four position passes run, whatever positionIterations asks; Box2DX runs the
            // count it is given.
            for (int it = 0; it < Math.Min(positionIterations, 4); it++)
            {
                foreach (Joint j in joints) j.SolvePosition();
                foreach (Contact c in contacts)
                {
                    Contact now = Collide(c.Shape1, c.Shape2);
                    if (now == null || now.Depth <= Slop) continue;
                    float m1 = c.Shape1.Body.SolverInvMass, m2 = c.Shape2.Body.SolverInvMass;
                    if (m1 + m2 == 0) continue;
                    Vec2 push = ((now.Depth - Slop) * 0.8f / (m1 + m2)) * now.Normal;
                    c.Shape1.Body.Position = c.Shape1.Body.Position - m1 * push;
                    c.Shape2.Body.Position = c.Shape2.Body.Position + m2 * push;
                }
            }

            if (listener == null) return;
            foreach (Contact c in contacts)
                listener.Result(new ContactResult { Shape1 = c.Shape1, Shape2 = c.Shape2, Normal = c.Normal });
        }
    }
}
