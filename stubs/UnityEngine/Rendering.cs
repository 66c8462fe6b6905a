// Stand-in for Unity's Material, MeshRenderer, BoxCollider and UnityEngine.UI.Image (Unity engine, no renderer).
using System.Linq;

namespace UnityEngine
{
    public class Material : Object
    {
    }

    public class MeshRenderer : Component
    {
        private Material[] _materials = new Material[0];

        /// <summary>Get gives a copy, set stores a copy.</summary>
        public Material[] materials
        {
            get => _materials.ToArray();
            set => _materials = value.ToArray();
        }

        /// <summary>A placeholder renderer holds one blank material named after its object.</summary>
        internal override void SetUpPlaceholder()
        {
            _materials = new[] { new Material { name = gameObject.name } };
        }
    }

    public class BoxCollider : Behaviour
    {
    }
}

namespace UnityEngine.UI
{
    public class Image : MonoBehaviour
    {
    }
}
