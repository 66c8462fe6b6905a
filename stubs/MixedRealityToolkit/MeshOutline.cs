// Stand-in for MRTK 2's Utilities.MeshOutline (a Unity package not served by any registry): enabled, its
// outline material is added to the object's MeshRenderer materials; disabled, it is taken off again.
using System.Linq;
using UnityEngine;

namespace Microsoft.MixedReality.Toolkit.Utilities
{
    public class MeshOutline : MonoBehaviour
    {
        public Material OutlineMaterial;

        /// <summary>A placeholder outline has a blank material named "Outline".</summary>
        internal override void SetUpPlaceholder()
        {
            OutlineMaterial = new Material { name = "Outline" };
            OnEnable();
        }

        private void OnEnable()
        {
            if (OutlineMaterial == null) return;
            MeshRenderer meshRenderer = GetComponent<MeshRenderer>();
            meshRenderer.materials = meshRenderer.materials.Append(OutlineMaterial).ToArray();
        }

        private void OnDisable()
        {
            MeshRenderer meshRenderer = GetComponent<MeshRenderer>();
            meshRenderer.materials = meshRenderer.materials.Where(m => m != OutlineMaterial).ToArray();
        }
    }
}
