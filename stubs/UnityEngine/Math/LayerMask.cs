// Stand-in of UnityEngine.LayerMask: a bit mask of layers; layer names get numbers from a fixed table, new names the next free user layer.
using System.Collections.Generic;

namespace UnityEngine
{
	public struct LayerMask
	{
		int m_Mask;

		static readonly string[] s_Builtin = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };
		static readonly Dictionary<string, int> s_Layers = new Dictionary<string, int>();

		public int value { get { return m_Mask; } set { m_Mask = value; } }

		public static implicit operator int(LayerMask mask) { return mask.m_Mask; }
		public static implicit operator LayerMask(int intVal) { LayerMask m; m.m_Mask = intVal; return m; }

		public static int NameToLayer(string layerName)
		{
			if (string.IsNullOrEmpty(layerName)) return -1;
			for (int i = 0; i < s_Builtin.Length; i++)
				if (s_Builtin[i] == layerName) return i;
			int layer;
			if (s_Layers.TryGetValue(layerName, out layer)) return layer;
			if (s_Layers.Count >= 24) return -1;
			layer = 8 + s_Layers.Count;
			s_Layers[layerName] = layer;
			return layer;
		}

	}
}
