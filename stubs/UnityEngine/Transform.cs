// Stand-in for the Unity engine's Transform and RectTransform: not Unity's code. Every object
// carries a RectTransform; its anchors and pivot sit at the centre, so anchoredPosition is the
// local position and rect is sizeDelta around the pivot. World values follow the parents' position,
// rotation and scale; on the canvas, world units are screen pixels.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Unity's Transform is a sealed engine class with no public constructor. This stub's Transform
    /// can be subclassed and derived from, which RectTransform does below.
    /// </summary>
    public class Transform : Component, IEnumerable
    {
        internal Transform parentLink;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        // Keeps the local values.
        public Transform parent
        {
            get { return parentLink; }
            // Unity's parent setter keeps the world position, rotation and scale and changes the
            // local values to match.
            set
            {
                bool was = gameObject.activeInHierarchy;
                if (parentLink != null) parentLink.children.Remove(this); else Engine.roots.Remove(gameObject);
                parentLink = value;
                if (value != null) value.children.Add(this); else Engine.roots.Add(gameObject);
                Engine.ActiveChanged(gameObject, was);
            }
        }

        public Transform root { get { return parentLink == null ? this : parentLink.root; } }
        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }
        public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }

        public Vector3 position { get { return parentLink == null ? localPosition : parentLink.TransformPoint(localPosition); } }

        public Quaternion rotation
        {
            get { return parentLink == null ? localRotation : parentLink.rotation * localRotation; }
            set { localRotation = parentLink == null ? value : Quaternion.Inverse(parentLink.rotation) * value; }
        }

        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
            set { rotation = Quaternion.Euler(value); }
        }

        /// <summary>
        /// Private in this stub, while Unity's Transform exposes lossyScale as a public read-only
        /// property.
        /// </summary>
        Vector3 lossyScale
        {
            get
            {
                Vector3 s = parentLink == null ? Vector3.one : parentLink.lossyScale;
                return new Vector3(s.x * localScale.x, s.y * localScale.y, s.z * localScale.z);
            }
        }

        public Vector3 TransformPoint(Vector3 point)
        {
            Vector3 s = lossyScale;
            return position + rotation * new Vector3(point.x * s.x, point.y * s.y, point.z * s.z);
        }

        /// <summary>
        /// Internal in this stub, while Unity's Transform makes InverseTransformPoint public.
        /// </summary>
        internal Vector3 InverseTransformPoint(Vector3 point)
        {
            Vector3 d = Quaternion.Inverse(rotation) * (point - position);
            Vector3 s = lossyScale;
            return new Vector3(d.x / s.x, d.y / s.y, s.z == 0 ? 0 : d.z / s.z);
        }

        internal virtual void CopyLocal(Transform from)
        {
            localPosition = from.localPosition;
            localRotation = from.localRotation;
            localScale = from.localScale;
        }
    }

    public sealed class RectTransform : Transform
    {
        public Vector2 sizeDelta;
        public Vector2 anchorMin = new Vector2(0.5f, 0.5f);

        public Vector2 anchoredPosition
        {
            get { return localPosition; }
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }

        public Vector3 anchoredPosition3D { get { return localPosition; } set { localPosition = value; } }

        public Rect rect { get { return new Rect(-sizeDelta.x / 2, -sizeDelta.y / 2, sizeDelta.x, sizeDelta.y); } }

        internal override void CopyLocal(Transform from)
        {
            base.CopyLocal(from);
            sizeDelta = ((RectTransform)from).sizeDelta;
            anchorMin = ((RectTransform)from).anchorMin;
        }
    }
}
