// Stand-in of UnityEngine.Animator, AnimatorStateInfo and Animation: no animation runs. The Animator keeps
// its parameters (a trigger reads back through GetBool, set until ResetTrigger, as nothing consumes it),
// speed, layer weights and the state last asked for with Play; Animation.Play does nothing.
using System.Collections.Generic;

namespace UnityEngine
{
	public struct AnimatorStateInfo
	{
		string m_Name;

		internal AnimatorStateInfo(string name) { m_Name = name; }

		public bool IsName(string name) { return m_Name != null && m_Name == name; }
	}

	public class Animator : Behaviour
	{
		readonly Dictionary<string, bool> m_Bools = new Dictionary<string, bool>();
		readonly Dictionary<string, float> m_Floats = new Dictionary<string, float>();
		readonly Dictionary<string, int> m_Ints = new Dictionary<string, int>();
		readonly Dictionary<int, float> m_LayerWeights = new Dictionary<int, float>();
		string m_State;

		[SerializeField] float m_Speed = 1f;

		public float speed { get { return m_Speed; } set { m_Speed = value; } }

		// Only the base layer: no controller with more layers exists.
		public int layerCount { get { return 1; } }

		public void SetBool(string name, bool value) { m_Bools[name] = value; }
		public bool GetBool(string name) { bool v; return m_Bools.TryGetValue(name, out v) && v; }
		public void SetFloat(string name, float value) { m_Floats[name] = value; }
		public float GetFloat(string name) { float v; return m_Floats.TryGetValue(name, out v) ? v : 0f; }
		public void SetInteger(string name, int value) { m_Ints[name] = value; }
		public int GetInteger(string name) { int v; return m_Ints.TryGetValue(name, out v) ? v : 0; }
		public void SetTrigger(string name) { m_Bools[name] = true; }
		public void ResetTrigger(string name) { m_Bools[name] = false; }

		public void SetLayerWeight(int layerIndex, float weight) { m_LayerWeights[layerIndex] = weight; }
		public float GetLayerWeight(int layerIndex)
		{
			float w;
			return m_LayerWeights.TryGetValue(layerIndex, out w) ? w : (layerIndex == 0 ? 1f : 0f);
		}

		public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity) { m_State = stateName; }

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo(m_State); }
	}

	public class Animation : Behaviour
	{
		// Nothing moves: playing a named clip only keeps its name for the host (EngineHost.TakePlayedClip).
		internal string m_Played;

		public bool Play() { return true; }

		public bool Play(string animation) { m_Played = animation; return true; }
	}
}
