/*
 * Stand-in for Unity's Renderer: draws nothing, keeps its materials. A new renderer has one blank
 * material. As in Unity, reading material or materials first gives the renderer its own copies of
 * the materials it shares; materials set on it are its own already.
 */
namespace UnityEngine
{
    public class Renderer : Component
    {
        [SerializeField]
        private Material[] _materials = new Material[] { new Material() };
        private bool _hasOwnMaterials;

        public Material material
        {
            get
            {
                UseOwnMaterials();
                return _materials.Length > 0 ? _materials[0] : null;
            }
            set
            {
                UseOwnMaterials();
                if (_materials.Length == 0)
                {
                    _materials = new Material[1];
                }
                _materials[0] = value;
            }
        }

        /// <summary>A new array each time, holding this renderer's own materials.</summary>
        public Material[] materials
        {
            get
            {
                UseOwnMaterials();
                return (Material[])_materials.Clone();
            }
            set
            {
                _materials = (Material[])value.Clone();
                _hasOwnMaterials = true;
            }
        }

        private void UseOwnMaterials()
        {
            if (_hasOwnMaterials)
            {
                return;
            }
            for (int i = 0; i < _materials.Length; i++)
            {
                if (_materials[i] != null)
                {
                    string name = _materials[i].name;
                    _materials[i] = (Material)_materials[i].ShallowCopy();
                    _materials[i].name = name + " (Instance)";
                }
            }
            _hasOwnMaterials = true;
        }
    }
}
