// Stands in for Unity's engine: Transform (place, turn and size in a parent/child hierarchy) and RectTransform.
using System.Collections.Generic;
using Q = System.Numerics.Quaternion;
using V = System.Numerics.Vector3;

namespace UnityEngine
{
    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;
        Q localRotation = Q.Identity;

        public Vector3 localPosition { get; set; }

        public Vector3 localScale { get; set; } = new Vector3(1, 1, 1);

        public Vector3 position
        {
            get { return parent == null ? localPosition : parent.TransformPoint(localPosition); }
            set { localPosition = parent == null ? value : parent.InverseTransformPoint(value); }
        }

        public Vector3 eulerAngles
        {
            get
            {
                var m = System.Numerics.Matrix4x4.CreateFromQuaternion(rotation);
                float x = System.MathF.Asin(System.Math.Clamp(-m.M32, -1, 1)), y = System.MathF.Atan2(m.M31, m.M33), z = System.MathF.Atan2(m.M12, m.M22);
                return new Vector3(Degrees(x), Degrees(y), Degrees(z));
            }
            set { rotation = Q.CreateFromYawPitchRoll(value.y * Rad, value.x * Rad, value.z * Rad); }
        }

        // Keeps the world place, turn and size, as Unity's parent setter does.
        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                Vector3 p = position, s = lossyScale;
                Q r = rotation;
                Detach();
                if (value != null) Attach(value);
                position = p;
                rotation = r;
                localScale = value == null ? s : Divide(s, value.lossyScale);
            }
        }

        public Vector3 right { get { return Rotate(rotation, new Vector3(1, 0, 0)); } }

        public Vector3 up { get { return Rotate(rotation, new Vector3(0, 1, 0)); } }

        public int childCount { get { return children.Count; } }

        public Transform GetChild(int index) { return children[index]; }

        public Transform FindChild(string name)
        {
            // Only a direct child with exactly this name matches, whereas Unity's Transform.Find
            // also follows paths such as "a/b" down the hierarchy.
            foreach (Transform child in children) if (child.name == name) return child;
            return null;
        }

        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            Q q = Q.CreateFromAxisAngle(V.Normalize(ToV(axis)), angle * Rad);
            position = point + Rotate(q, position - point);
            rotation = q * rotation;
        }

        internal Q rotation
        {
            get { return parent == null ? localRotation : parent.rotation * localRotation; }
            set { localRotation = parent == null ? value : Q.Inverse(parent.rotation) * value; }
        }

        internal Vector3 lossyScale { get { return parent == null ? localScale : Multiply(parent.lossyScale, localScale); } }

        internal Vector3 TransformPoint(Vector3 p) { return position + Rotate(rotation, Multiply(lossyScale, p)); }

        internal Vector3 InverseTransformPoint(Vector3 p) { return Divide(Rotate(Q.Inverse(rotation), p - position), lossyScale); }

        internal void Attach(Transform newParent) { parentTransform = newParent; newParent.children.Add(this); }

        internal void Detach() { parentTransform?.children.Remove(this); parentTransform = null; }

        internal virtual void CopyLocal(Transform from)
        {
            localPosition = from.localPosition;
            localRotation = from.localRotation;
            localScale = from.localScale;
        }

        internal static Vector3 Rotate(Q q, Vector3 v) { V r = V.Transform(ToV(v), q); return new Vector3(r.X, r.Y, r.Z); }

        static V ToV(Vector3 v) { return new V(v.x, v.y, v.z); }

        static Vector3 Multiply(Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }

        static Vector3 Divide(Vector3 a, Vector3 b) { return new Vector3(a.x / b.x, a.y / b.y, a.z / b.z); }

        static float Degrees(float radians) { return (radians / Rad % 360 + 360) % 360; }

        const float Rad = System.MathF.PI / 180;
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta { get; set; }

        internal override void CopyLocal(Transform from)
        {
            base.CopyLocal(from);
            sizeDelta = ((RectTransform)from).sizeDelta;
        }
    }
}
