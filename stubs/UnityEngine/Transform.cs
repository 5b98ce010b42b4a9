// Stand-in for the Unity engine's Transform (UnityEngine), which no registry serves and which is not
// rebuilt: a hierarchy of positions, rotations and scales.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        Vector3 localPos;
        Quaternion localRot = Quaternion.identity;
        Vector3 localScl = Vector3.one;
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition
        {
            get { return localPos; }
            set { localPos = value; }
        }

        public Quaternion localRotation
        {
            get { return localRot; }
            set { localRot = value; }
        }

        public Vector3 localScale
        {
            get { return localScl; }
            set { localScl = value; }
        }

        public Vector3 localEulerAngles
        {
            get { return localRot.eulerAngles; }
            set { localRot = Quaternion.Euler(value); }
        }

        public Vector3 position
        {
            get { return parentTransform ? parentTransform.TransformPoint(localPos) : localPos; }
            set { localPos = parentTransform ? parentTransform.InverseTransformPoint(value) : value; }
        }

        public Quaternion rotation
        {
            get { return parentTransform ? parentTransform.rotation * localRot : localRot; }
            set { localRot = parentTransform ? Quaternion.Inverse(parentTransform.rotation) * value : value; }
        }

        public Vector3 lossyScale
        {
            get { return parentTransform ? Vector3.Scale(parentTransform.lossyScale, localScl) : localScl; }
        }

        public Transform parent
        {
            get { return parentTransform; }
            set { SetParent(value); }
        }

        public int childCount { get { return children.Count; } }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public void SetParent(Transform newParent)
        {
            SetParent(newParent, true);
        }

        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            bool wasActive = gameObject.activeInHierarchy;
            Vector3 pos = position, scale = lossyScale;
            Quaternion rot = rotation;
            if (parentTransform)
            {
                parentTransform.children.Remove(this);
            }
            parentTransform = newParent;
            if (newParent)
            {
                newParent.children.Add(this);
                gameObject.SetPlace(newParent.gameObject.place);
            }
            if (worldPositionStays)
            {
                position = pos;
                rotation = rot;
                Vector3 s = newParent ? newParent.lossyScale : Vector3.one;
                localScl = new Vector3(Divide(scale.x, s.x), Divide(scale.y, s.y), Divide(scale.z, s.z));
            }
            if (wasActive != gameObject.activeInHierarchy)
            {
                Engine.ActiveChanged(gameObject, !wasActive);
            }
        }

        internal void Detach()
        {
            if (parentTransform)
            {
                parentTransform.children.Remove(this);
            }
            parentTransform = null;
        }

        public Transform Find(string path)
        {
            Transform current = this;
            foreach (string part in path.Split('/'))
            {
                Transform next = null;
                foreach (Transform child in current.children)
                {
                    if (child.name == part)
                    {
                        next = child;
                        break;
                    }
                }
                if (next == null)
                {
                    return null;
                }
                current = next;
            }
            return current;
        }

        public void Rotate(float xAngle, float yAngle, float zAngle)
        {
            localRot = localRot * Quaternion.Euler(xAngle, yAngle, zAngle);
        }

        public void LookAt(Vector3 worldPosition)
        {
            rotation = Quaternion.LookRotation(worldPosition - position);
        }

        public Vector3 TransformPoint(Vector3 point)
        {
            Vector3 local = localPos + localRot * Vector3.Scale(localScl, point);
            return parentTransform ? parentTransform.TransformPoint(local) : local;
        }

        public Vector3 InverseTransformPoint(Vector3 point)
        {
            Vector3 local = Quaternion.Inverse(localRot) * ((parentTransform ? parentTransform.InverseTransformPoint(point) : point) - localPos);
            return new Vector3(Divide(local.x, localScl.x), Divide(local.y, localScl.y), Divide(local.z, localScl.z));
        }

        static float Divide(float a, float b)
        {
            return b == 0 ? a : a / b;
        }
    }

    public class RectTransform : Transform
    {
        public Rect rect;
    }
}
