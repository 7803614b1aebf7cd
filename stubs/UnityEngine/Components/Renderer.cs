// Stand-in for the Unity engine's Renderer, MeshRenderer, SkinnedMeshRenderer, Material and MaterialPropertyBlock: nothing is drawn; materials keep their values.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Material : Object
    {
        public Color color = Color.white;
        public Vector2 mainTextureOffset;

        // The renderer whose own copy this is (made by Renderer.material / materials).
        internal Renderer _owner;

        public Material()
        {
        }

        public Material(Material source)
        {
            name = source.name;
            color = source.color;
            mainTextureOffset = source.mainTextureOffset;
        }
    }

    public class MaterialPropertyBlock
    {
        internal readonly Dictionary<string, object> values = new Dictionary<string, object>();
    }

    public class Renderer : Component
    {
        bool _enabled = true;
        Material[] _materials;

        public bool enabled
        {
            get { return _enabled; }
            set { _enabled = value; }
        }

        // As in Unity, reading material(s) gives this renderer its own copies of the shared materials
        // (a renderer with none gets one blank material), so changing them changes no other renderer.
        public Material[] materials
        {
            get
            {
                Material[] own = _materials == null || _materials.Length == 0
                    ? new Material[] { new Material { name = "Default-Material" } }
                    : (Material[])_materials.Clone();
                for (int i = 0; i < own.Length; i++)
                {
                    if (own[i] != null && !ReferenceEquals(own[i]._owner, this))
                        own[i] = new Material(own[i]);
                    if (own[i] != null)
                        own[i]._owner = this;
                }
                _materials = own;
                return (Material[])own.Clone();
            }
            set { _materials = value == null ? null : (Material[])value.Clone(); }
        }

        public Material material
        {
            get { return materials[0]; }
            set { _materials = new Material[] { value }; }
        }

        // This renderer carries no per-renderer property overrides, so the block comes back empty.
        public void GetPropertyBlock(MaterialPropertyBlock dest)
        {
            dest.values.Clear();
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SkinnedMeshRenderer : Renderer
    {
    }
}
