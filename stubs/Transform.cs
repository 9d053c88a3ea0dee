// Stand-in for UnityEngine.Transform: local and world position (a parent's position is added,
// its rotation and scale are not), rotation as plain euler angles, scale, parent and children.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;

        internal Transform()
        {
        }

        public Vector3 localPosition { get; set; }

        public Quaternion rotation { get; set; } = Quaternion.identity;

        public Vector3 localScale { get; set; } = new Vector3(1, 1, 1);

        public Vector3 position
        {
            get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
            set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
        }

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

        public void SetParent(Transform parent)
        {
            Vector3 world = position;
            Attach(parent);
            position = world;
            StandIn.Wake(gameObject);
        }

        // Moves this transform under the parent (or to the root) without changing localPosition.
        internal void Attach(Transform parent)
        {
            if (parentTransform != null)
            {
                parentTransform.children.Remove(this);
            }
            parentTransform = parent;
            if (parent != null)
            {
                parent.children.Add(this);
            }
        }

        public void Translate(Vector3 translation)
        {
            position = position + translation;
        }

        public void Translate(float x, float y, float z, Transform relativeTo)
        {
            position = position + new Vector3(x, y, z);
        }
    }
}
