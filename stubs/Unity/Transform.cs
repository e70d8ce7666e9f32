// Stand-in for the Unity engine's UnityEngine.Transform and RectTransform: the hierarchy (parent,
// children, sibling order, Find by name or a/b/c path) and local/world position, rotation and scale.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        internal Transform mParent;
        internal List<Transform> children = new List<Transform>();
        internal Vector3 mLocalPosition;
        internal Quaternion mLocalRotation = Quaternion.identity;
        internal Vector3 mLocalScale = Vector3.one;

        public Vector3 localPosition { get { return mLocalPosition; } set { mLocalPosition = value; } }
        public Quaternion localRotation { get { return mLocalRotation; } set { mLocalRotation = value; } }
        public Vector3 localScale { get { return mLocalScale; } set { mLocalScale = value; } }
        public Vector3 localEulerAngles { get { return mLocalRotation.eulerAngles; } set { mLocalRotation = Quaternion.Euler(value); } }
        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }

        internal Vector3 lossyScale
        {
            get
            {
                Vector3 p = mParent == null ? Vector3.one : mParent.lossyScale;
                return new Vector3(p.x * mLocalScale.x, p.y * mLocalScale.y, p.z * mLocalScale.z);
            }
        }

        public Quaternion rotation
        {
            get { return mParent == null ? mLocalRotation : mParent.rotation * mLocalRotation; }
            set { mLocalRotation = mParent == null ? value : Quaternion.Inverse(mParent.rotation) * value; }
        }

        public Vector3 position
        {
            get
            {
                if (mParent == null) return mLocalPosition;
                Vector3 s = mParent.lossyScale;
                return mParent.position + mParent.rotation * new Vector3(mLocalPosition.x * s.x, mLocalPosition.y * s.y, mLocalPosition.z * s.z);
            }
            set
            {
                if (mParent == null) { mLocalPosition = value; return; }
                Vector3 s = mParent.lossyScale, v = Quaternion.Inverse(mParent.rotation) * (value - mParent.position);
                mLocalPosition = new Vector3(Div(v.x, s.x), Div(v.y, s.y), Div(v.z, s.z));
            }
        }

        static float Div(float a, float b) { return b == 0f ? 0f : a / b; }

        public Transform parent { get { return mParent; } set { SetParent(value, true); } }
        internal Transform root { get { return mParent == null ? this : mParent.root; } }
        public int childCount { get { return children.Count; } }
        // A placeholder makes the missing children up to the index, like Find makes a missing one.
        public Transform GetChild(int index)
        {
            while (go.placeholder && !go.destroyed && children.Count <= index) Engine.Placeholder(go.name + "Child" + children.Count, this, root.go.asset);
            return children[index];
        }

        public void SetParent(Transform p) { SetParent(p, true); }

        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (p == mParent) return;
            Vector3 pos = position, scale = lossyScale;
            Quaternion rot = rotation;
            bool before = go.activeInHierarchy;
            int scene = root.go.scene;
            if (mParent != null) mParent.children.Remove(this);
            mParent = p;
            if (p != null) p.children.Add(this);
            else go.scene = scene;
            if (worldPositionStays)
            {
                Vector3 ps = p == null ? Vector3.one : p.lossyScale;
                mLocalScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
                rotation = rot;
                position = pos;
            }
            Engine.ActiveChanged(go, before);
        }

        public int GetSiblingIndex() { return mParent == null ? 0 : mParent.children.IndexOf(this); }

        public void SetSiblingIndex(int index)
        {
            if (mParent == null) return;
            mParent.children.Remove(this);
            mParent.children.Insert(System.Math.Max(0, System.Math.Min(index, mParent.children.Count)), this);
        }

        public void SetAsFirstSibling() { SetSiblingIndex(0); }

        public void Rotate(Vector3 eulers) { mLocalRotation = mLocalRotation * Quaternion.Euler(eulers); }
        public void Rotate(Vector3 axis, float angle) { mLocalRotation = mLocalRotation * Quaternion.AngleAxis(angle, axis); }

        public Transform Find(string n)
        {
            Transform t = this;
            foreach (string part in n.Split('/'))
            {
                Transform next = null;
                foreach (Transform c in t.children) if (c.go.name == part && !c.destroyed) { next = c; break; }
                if (next == null && t.go.placeholder) next = Engine.Placeholder(part, t, t.root.go.asset).transform;
                if (next == null) return null;
                t = next;
            }
            return t;
        }

        public Transform FindChild(string n) { return Find(n); }

        internal static bool PathEndsWith(Transform t, string path)
        {
            string[] parts = path.Split('/');
            for (int i = parts.Length - 1; i >= 0; i--, t = t.mParent) if (t == null || t.go.name != parts[i]) return false;
            return true;
        }

        internal string Path() { return mParent == null ? go.name : mParent.Path() + "/" + go.name; }

        internal void MakeRect()
        {
            var r = new RectTransform { go = go, mParent = mParent, children = children, mLocalPosition = mLocalPosition, mLocalRotation = mLocalRotation, mLocalScale = mLocalScale };
            go.components[0] = r;
            if (mParent != null) mParent.children[mParent.children.IndexOf(this)] = r;
            foreach (Transform c in children) c.mParent = r;
        }
    }

    public class RectTransform : Transform
    {
        public enum Edge { Left, Right, Top, Bottom }

        public Vector2 sizeDelta = new Vector2(100f, 100f);

        /// <summary>
        /// Only sizeDelta changes here and the inset is ignored, unlike Unity, which also moves the
        /// anchors and position so the rectangle sits that far in from the parent's edge.
        /// </summary>
        public void SetInsetAndSizeFromParentEdge(Edge edge, float inset, float size)
        {
            if (edge == Edge.Left || edge == Edge.Right) sizeDelta = new Vector2(size, sizeDelta.y); else sizeDelta = new Vector2(sizeDelta.x, size);
        }

        /// <summary>
        /// The rectangle is always centred on the pivot and sized by sizeDelta alone, unlike Unity,
        /// where the pivot and anchors also set its position and size.
        /// </summary>
        public Rect rect { get { return new Rect(-sizeDelta.x / 2f, -sizeDelta.y / 2f, sizeDelta.x, sizeDelta.y); } }
    }
}
