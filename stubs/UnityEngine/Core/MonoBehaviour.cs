// Stand-in of UnityEngine.MonoBehaviour: the script base; Invoke and coroutines, run by the frame loop (World).
using System.Collections;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		public void Invoke(string methodName, float time)
		{
			World.AddInvoke(this, methodName, time);
		}

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return World.StartCoroutine(this, routine);
		}

		public void StopCoroutine(Coroutine routine) { if (routine != null) World.StopCoroutines(this, routine); }
		public void StopAllCoroutines() { World.StopCoroutines(this, null); }

	}
}
