// Stand-in of the Unity engine: the hierarchy and the geometry of RectTransforms, in screen pixels.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        internal Transform parentTransform;
        internal List<Transform> children = new List<Transform>();

        public Vector3 localScale = new Vector3(1, 1, 1);

        public Transform parent
        {
            get { return parentTransform; }
        }

        public int childCount
        {
            get { return children.Count; }
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public void SetParent(Transform parent, bool worldPositionStays)
        {
            Vector3 world = position;
            if (parentTransform != null)
            {
                parentTransform.children.Remove(this);
            }
            else
            {
                Engine.Detach(gameObject);
            }
            parentTransform = parent;
            if (parent != null)
            {
                parent.children.Add(this);
            }
            else
            {
                Engine.scene.Add(gameObject);
            }
            if (worldPositionStays)
            {
                // Only the position is kept in this stub; Unity's SetParent with
                // worldPositionStays also keeps the world rotation and scale.
                position = world;
            }
        }

        /// <summary>
        /// Relative to the parent's pivot; a root's is in screen pixels.
        /// </summary>
        public virtual Vector3 localPosition { get; set; }

        public Vector3 position
        {
            get { return parent == null ? localPosition : parent.TransformPoint(localPosition); }
            set { localPosition = parent == null ? value : parent.InverseTransformPoint(value); }
        }

        public Vector3 lossyScale
        {
            get { return parent == null ? localScale : Vector3.Scale(parent.lossyScale, localScale); }
        }

        public Vector3 TransformPoint(Vector3 position)
        {
            // No rotation is applied, since this stub has none; Unity's TransformPoint also
            // rotates the point.
            return this.position + Vector3.Scale(position, lossyScale);
        }

        public Vector3 InverseTransformPoint(Vector3 position)
        {
            Vector3 scale = lossyScale;
            Vector3 offset = position - this.position;
            return new Vector3(offset.x / scale.x, offset.y / scale.y, offset.z / scale.z);
        }

        internal override Component Copy()
        {
            Transform copy = (Transform)base.Copy();
            copy.parentTransform = null;
            copy.children = new List<Transform>();
            return copy;
        }
    }

    /// <summary>
    /// A root's parent rect is the screen, with its lower-left corner at (0, 0).
    /// </summary>
    public sealed class RectTransform : Transform
    {
        public Vector2 anchorMin = new Vector2(0.5f, 0.5f);
        public Vector2 anchorMax = new Vector2(0.5f, 0.5f);
        public Vector2 pivot = new Vector2(0.5f, 0.5f);
        public Vector2 anchoredPosition;
        public Vector2 sizeDelta = new Vector2(100, 100);

        private Rect ParentRect
        {
            get
            {
                RectTransform rectParent = parent as RectTransform;
                return rectParent != null ? rectParent.rect : new Rect(0, 0, Screen.width, Screen.height);
            }
        }

        public Rect rect
        {
            get
            {
                Rect parentRect = ParentRect;
                float width = parentRect.width * (anchorMax.x - anchorMin.x) + sizeDelta.x;
                float height = parentRect.height * (anchorMax.y - anchorMin.y) + sizeDelta.y;
                return new Rect(-pivot.x * width, -pivot.y * height, width, height);
            }
        }

        /// <summary>
        /// The point between the anchors, placed by the pivot, in the parent's local space.
        /// </summary>
        private Vector2 AnchorPoint
        {
            get
            {
                Rect parentRect = ParentRect;
                float x = anchorMin.x + (anchorMax.x - anchorMin.x) * pivot.x;
                float y = anchorMin.y + (anchorMax.y - anchorMin.y) * pivot.y;
                return new Vector2(parentRect.x + x * parentRect.width, parentRect.y + y * parentRect.height);
            }
        }

        public override Vector3 localPosition
        {
            get { return AnchorPoint + anchoredPosition; }
            set { anchoredPosition = (Vector2)value - AnchorPoint; }
        }

        public Vector2 offsetMin
        {
            get { return anchoredPosition - Vector2.Scale(sizeDelta, pivot); }
            set
            {
                Vector2 max = offsetMax;
                sizeDelta = max - value;
                anchoredPosition = value + Vector2.Scale(sizeDelta, pivot);
            }
        }

        public Vector2 offsetMax
        {
            get { return anchoredPosition + Vector2.Scale(sizeDelta, Vector2.one - pivot); }
            set
            {
                Vector2 min = offsetMin;
                sizeDelta = value - min;
                anchoredPosition = min + Vector2.Scale(sizeDelta, pivot);
            }
        }
    }

    public static class RectTransformUtility
    {
        /// <summary>
        /// An overlay canvas needs no camera, and its plane is always hit.
        /// </summary>
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            // The camera is ignored in this stub; Unity projects the screen point through it when
            // one is given.
            localPoint = rect.InverseTransformPoint(screenPoint);
            return true;
        }
    }

    public class Camera : Behaviour
    {
    }
}
