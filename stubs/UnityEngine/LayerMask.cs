// Stand-in for UnityEngine.LayerMask: one fixed table of the layers the game uses.
namespace UnityEngine
{
    public struct LayerMask
    {
        /// <summary>
        /// Only sixteen layers are named here, whereas Unity has thirty-two, so LayerToName of 16
        /// to 31 gives an empty name.
        /// </summary>
        static readonly string[] names =
        {
            "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "",
            "Player", "Platform", "Floor", "Wall", "Obstacle", "TurnTrigger", "AICar", "AICarPath"
        };

        int mask;

        public static implicit operator int(LayerMask m) { return m.mask; }
        public static implicit operator LayerMask(int v) { return new LayerMask { mask = v }; }

        public static int NameToLayer(string layerName)
        {
            int i = System.Array.IndexOf(names, layerName);
            return string.IsNullOrEmpty(layerName) ? -1 : i;
        }

        public static string LayerToName(int layer)
        {
            return layer >= 0 && layer < names.Length ? names[layer] : "";
        }
    }
}
