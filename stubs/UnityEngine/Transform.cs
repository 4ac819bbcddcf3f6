// Stand-in for the engine's Transform and RectTransform: a parent/child tree of local TRS values.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum Space
    {
        World,
        Self
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        private Transform parentTf;

        private static int version;
        private int cachedVersion = -1;
        private Matrix4x4 cached;
        private Vector3 pos, scale = Vector3.one;
        private Quaternion rot = Quaternion.identity;

        public Vector3 localPosition { get => pos; set { pos = value; version++; } }
        public Quaternion localRotation { get => rot; set { rot = value; version++; } }
        public Vector3 localScale { get => scale; set { scale = value; version++; } }

        internal Transform() { }

        public Transform parent => parentTf;
        public Transform root => parentTf == null ? this : parentTf.root;
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        /// <summary>Cached until any transform in the scene changes.</summary>
        public Matrix4x4 localToWorldMatrix
        {
            get
            {
                if (cachedVersion == version) return cached;
                Matrix4x4 local = Matrix4x4.TRS(pos, rot, scale);
                cached = parentTf == null ? local : parentTf.localToWorldMatrix * local;
                cachedVersion = version;
                return cached;
            }
        }

        public Matrix4x4 worldToLocalMatrix => localToWorldMatrix.inverse;

        public Vector3 position
        {
            get => parentTf == null ? localPosition : parentTf.localToWorldMatrix.MultiplyPoint3x4(localPosition);
            set => localPosition = parentTf == null ? value : parentTf.worldToLocalMatrix.MultiplyPoint3x4(value);
        }

        public Quaternion rotation
        {
            get => parentTf == null ? localRotation : parentTf.rotation * localRotation;
            set => localRotation = parentTf == null ? value : Quaternion.Inverse(parentTf.rotation) * value;
        }

        public Vector3 lossyScale => parentTf == null ? localScale : Vector3.Scale(parentTf.lossyScale, localScale);
        public Vector3 right => rotation * Vector3.right;
        public Vector3 TransformPoint(Vector3 p) => localToWorldMatrix.MultiplyPoint3x4(p);
        public Vector3 InverseTransformPoint(Vector3 p) => worldToLocalMatrix.MultiplyPoint3x4(p);
        public Vector3 TransformDirection(Vector3 d) => rotation * d;

        public void Translate(float x, float y, float z, Space relativeTo = Space.Self) => position += relativeTo == Space.World ? new Vector3(x, y, z) : TransformDirection(new Vector3(x, y, z));

        public Transform Find(string path)
        {
            Transform t = this;
            foreach (string part in path.Split('/'))
            {
                t = t.children.FirstOrDefault(c => c.name == part);
                if (t == null) return null;
            }
            return t;
        }

        /// <summary>
        /// A transform without a parent throws here, because parentTf is null and there is no
        /// sibling list to reorder; Unity instead moves such a root object to the end of the
        /// scene's root objects.
        /// </summary>
        public void SetAsLastSibling()
        {
            parentTf.children.Remove(this);
            parentTf.children.Add(this);
        }

        public void SetParent(Transform p, bool worldPositionStays)
        {
            GameObject go = gameObject;
            Engine.Shift(new[] { go }, () =>
            {
                Vector3 worldPos = position, worldScale = lossyScale;
                Quaternion worldRot = rotation;
                if (parentTf == null) Engine.roots.Remove(go);
                else parentTf.children.Remove(this);
                parentTf = p;
                version++;
                if (p != null) p.children.Add(this);
                if (worldPositionStays)
                {
                    position = worldPos;
                    rotation = worldRot;
                    Vector3 ps = p == null ? Vector3.one : p.lossyScale;
                    localScale = new Vector3(worldScale.x / ps.x, worldScale.y / ps.y, worldScale.z / ps.z);
                }
                if (p == null ? go.inScene : p.gameObject.inScene && !go.inScene) Engine.Mark(go);
            });
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;

        /// <summary>The pivot is at the centre.</summary>
        public Rect rect => new Rect(-sizeDelta.x / 2, -sizeDelta.y / 2, sizeDelta.x, sizeDelta.y);
    }
}
