// Stand-in for UnityEngine.Transform (Unity engine). World values compose by adding the parent chain's
// values, a stand-in for Unity's matrices; SetParent keeps the world values unless told otherwise.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Transform : Component
    {
        private readonly List<Transform> _children = new List<Transform>();
        private Transform _parent;

        public Vector3 localPosition;
        public Vector3 localEulerAngles;
        public Vector3 localScale = Vector3.one;

        public Transform parent
        {
            get => _parent;
            set => SetParent(value);
        }

        public Vector3 position
        {
            // The parent's rotation and scale play no part here, unlike Unity, which rotates and
            // scales the local position by the parent before adding it.
            get => _parent == null ? localPosition : _parent.position + localPosition;
            set => localPosition = _parent == null ? value : value - _parent.position;
        }

        public Vector3 eulerAngles
        {
            get => _parent == null ? localEulerAngles : _parent.eulerAngles + localEulerAngles;
            set => localEulerAngles = _parent == null ? value : value - _parent.eulerAngles;
        }

        public void SetParent(Transform p) => SetParent(p, true);

        public void SetParent(Transform p, bool worldPositionStays)
        {
            Vector3 worldPosition = position;
            Vector3 worldEulerAngles = eulerAngles;
            if (_parent == null)
            {
                SceneManagement.SceneManager.Roots.Remove(gameObject);
            }
            else
            {
                _parent._children.Remove(this);
            }

            _parent = p;
            if (p == null)
            {
                SceneManagement.SceneManager.Roots.Add(gameObject);
            }
            else
            {
                p._children.Add(this);
            }

            // localScale is left as it was, unlike Unity, which also adjusts it to keep the world
            // scale.
            if (worldPositionStays)
            {
                position = worldPosition;
                eulerAngles = worldEulerAngles;
            }
        }

        /// <summary>The child at that path ("a/b"), or null.</summary>
        public Transform Find(string path)
        {
            Transform current = this;
            foreach (string part in path.Split('/'))
            {
                current = current._children.FirstOrDefault(child => child.gameObject.name == part);
                if (current == null) return null;
            }

            return current;
        }

        internal IEnumerable<Transform> SelfAndDescendants() =>
            new[] { this }.Concat(_children.ToList().SelectMany(child => child.SelfAndDescendants()));
    }
}
