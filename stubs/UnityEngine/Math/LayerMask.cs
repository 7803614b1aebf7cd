// Stand-in for the Unity engine's LayerMask: a bit mask of the 32 layers, and the project's layer names.
using System.Collections.Generic;

namespace UnityEngine
{
    public struct LayerMask
    {
        // Unity's built-in layer names; the project's own names are set by the host with SetLayerName.
        static readonly Dictionary<string, int> _names = new Dictionary<string, int>
        {
            { "Default", 0 }, { "TransparentFX", 1 }, { "Ignore Raycast", 2 }, { "Water", 4 }, { "UI", 5 }
        };

        int _mask;

        public int value
        {
            get { return _mask; }
            set { _mask = value; }
        }

        public static implicit operator int(LayerMask mask) { return mask._mask; }
        public static implicit operator LayerMask(int intVal) { LayerMask m; m._mask = intVal; return m; }

        // -1 when no layer has that name, as in Unity.
        public static int NameToLayer(string layerName)
        {
            int layer;
            return layerName != null && _names.TryGetValue(layerName, out layer) ? layer : -1;
        }

        // Host API: names a layer, as the project's tag manager does.
        public static void SetLayerName(int layer, string layerName)
        {
            _names[layerName] = layer;
        }
    }
}
