// Stand-in of UnityEngine.EventSystems.UIBehaviour: the base of the UI components.
// IsActive answers whether the component is enabled on an active object.
namespace UnityEngine.EventSystems
{
	public abstract class UIBehaviour : MonoBehaviour
	{
		protected virtual void OnEnable() {}
		protected virtual void OnDisable() {}

		public virtual bool IsActive()
		{
			return isActiveAndEnabled;
		}
	}
}
