// Stand-in of UnityEngine.EventSystems' event system parts: EventSystem (current), the event data
// that the host hands to the pointer handlers, and StandaloneInputModule (found and destroyed by
// the menu). Nothing raycasts: the host picks the object and calls its handler.
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
	public class EventSystem : UIBehaviour
	{
		static List<EventSystem> s_Systems = new List<EventSystem>();

		// The first enabled event system, as in Unity.
		public static EventSystem current
		{
			get { return s_Systems.Count > 0 ? s_Systems[0] : null; }
			set
			{
				s_Systems.Remove(value);
				if (value != null)
					s_Systems.Insert(0, value);
			}
		}

		protected override void OnEnable()
		{
			base.OnEnable();
			if (!s_Systems.Contains(this))
				s_Systems.Add(this);
		}

		protected override void OnDisable()
		{
			s_Systems.Remove(this);
			base.OnDisable();
		}
	}

	public class BaseEventData
	{
		public BaseEventData(EventSystem eventSystem) {}
	}

	public class PointerEventData : BaseEventData
	{
		public PointerEventData(EventSystem eventSystem) : base(eventSystem) {}
	}

	public class StandaloneInputModule : UIBehaviour
	{
	}
}
