// A stand-in for Unity's Transform and RectTransform, not the real engine: written from the calls
// the game makes. Local position, rotation and scale are stored; world values go through the
// parent chain (a child follows its parent's position, rotation and scale).
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        internal Vector3 localPosition;
        internal Quaternion localRotation = Quaternion.identity;
        internal Vector3 scale = new Vector3(1f, 1f, 1f);
        internal Transform parentT;
        internal List<Transform> children = new List<Transform>();

        public Vector3 position
        {
            get => parentT == null ? localPosition : parentT.TransformPoint(localPosition);
            set => localPosition = parentT == null ? value : parentT.InverseTransformPoint(value);
        }

        public Quaternion rotation
        {
            get => parentT == null ? localRotation : parentT.rotation * localRotation;
            set => localRotation = parentT == null ? value : parentT.rotation.Inverse() * value;
        }

        public Vector3 localScale { get => scale; set => scale = value; }

        // Setting it keeps the world position, rotation and scale, like SetParent(p).
        public Transform parent { get => parentT; set => SetParent(value); }

        public void SetParent(Transform newParent)
        {
            if (newParent == parentT || newParent == this) return; // as Unity, no transform is its own parent (the game's camera asks for it)
            Vector3 pos = position, lossy = lossyScale;
            Quaternion rot = rotation;
            parentT?.children.Remove(this);
            parentT = newParent;
            newParent?.children.Add(this);
            position = pos;
            rotation = rot;
            scale = newParent == null ? lossy : Vector3.Div(lossy, newParent.lossyScale);
        }

        public int childCount => children.Count;

        public Transform GetChild(int index) => children[index];

        public void SetAsLastSibling()
        {
            if (parentT == null) return;
            parentT.children.Remove(this);
            parentT.children.Add(this);
        }

        // Around the local axes, as Unity's Rotate(eulers) does.
        public void Rotate(Vector3 eulers) => localRotation = localRotation * Quaternion.Euler(eulers);

        public void LookAt(Vector3 worldPosition)
        {
            Vector3 dir = worldPosition - position;
            if (dir.magnitude > 1e-6f) rotation = Quaternion.LookRotation(dir, new Vector3(0f, 1f, 0f));
        }

        public Vector3 TransformDirection(Vector3 direction) => rotation * direction;

        internal Vector3 TransformPoint(Vector3 p)
        {
            Vector3 r = localRotation * Vector3.Mul(scale, p) + localPosition;
            return parentT == null ? r : parentT.TransformPoint(r);
        }

        internal Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 q = parentT == null ? p : parentT.InverseTransformPoint(p);
            return Vector3.Div(localRotation.Inverse() * (q - localPosition), scale);
        }

        internal Vector3 lossyScale =>
            parentT == null ? scale : Vector3.Mul(scale, parentT.lossyScale);

        // Used by Instantiate: the clone's transform takes the original's local values.
        internal void CopyFrom(Transform source)
        {
            localPosition = source.localPosition;
            localRotation = source.localRotation;
            scale = source.scale;
            if (this is RectTransform a && source is RectTransform b)
            {
                a.anchoredPosition = b.anchoredPosition;
                a.sizeDelta = b.sizeDelta;
                a.anchorMin = b.anchorMin;
                a.anchorMax = b.anchorMax;
                a.pivot = b.pivot;
            }
        }
    }

    // Every GameObject's transform is one of these, so UI code can ask for it.
    public sealed class RectTransform : Transform
    {
        public Vector2 anchoredPosition { get; set; }
        public Vector2 sizeDelta { get; set; }
        public Vector2 anchorMin { get; set; }
        public Vector2 anchorMax { get; set; }
        public Vector2 pivot { get; set; }
    }
}
