// Stand-in only: what the host program needs to deliver contacts, since the engine stand-in has no
// physics. Trigger and Collide send the messages the physics engine would send when two objects touch,
// to both objects (and to the object of each one's attached Rigidbody, when that is another object).
// Nothing is sent when either collider is disabled or on an inactive object, or the pair is ignored
// through Physics.IgnoreCollision. They return whether the messages went out. Touch and Part keep a
// contact as physics does: Enter, then Stay at each physics step, then Exit.
using System.Collections.Generic;

namespace UnityEngine
{
	public static partial class EngineHost
	{
		static readonly List<(GameObject a, GameObject b, bool trigger)> s_Contacts = new List<(GameObject, GameObject, bool)>();

		// The components' static state back to its start (for Reset): ignored pairs, gravity, listener,
		// quality level, lasting contacts.
		internal static void ResetComponents()
		{
			s_Contacts.Clear();
			Physics.Reset();
			AudioListener.volume = 1f;
			AudioListener.pause = false;
			QualitySettings.SetQualityLevel(0);
		}

		// The two start touching: trigger messages when either collider is a trigger, else collision
		// ones. Stay follows at each physics step until Part, or until either is destroyed or inactive.
		public static bool Touch(GameObject a, GameObject b)
		{
			Collider ca = a.GetComponent<Collider>(), cb = b.GetComponent<Collider>();
			var contact = (a, b, (ca != null && ca.isTrigger) || (cb != null && cb.isTrigger));
			if (!Send(contact, "Enter"))
				return false;
			s_Contacts.Add(contact);
			return true;
		}

		// Ends the two's contact with the Exit messages; false when they were not touching.
		public static bool Part(GameObject a, GameObject b)
		{
			int i = s_Contacts.FindIndex(c => (c.a == a && c.b == b) || (c.a == b && c.b == a));
			if (i < 0)
				return false;
			var contact = s_Contacts[i];
			s_Contacts.RemoveAt(i);
			Send(contact, "Exit");
			return true;
		}

		// At each physics step: Stay for the lasting contacts; one whose object is gone or inactive ends
		// without messages.
		internal static void StayContacts()
		{
			s_Contacts.RemoveAll(c => c.a == null || c.b == null || !c.a.activeInHierarchy || !c.b.activeInHierarchy);
			foreach (var contact in s_Contacts.ToArray())
				Send(contact, "Stay");
		}

		// The contact's messages of that phase ("Enter", "Stay" or "Exit"), trigger or collision ones.
		static bool Send((GameObject a, GameObject b, bool trigger) contact, string phase)
		{
			return contact.trigger ? Trigger(contact.a, contact.b, "OnTrigger" + phase) : Collide(contact.a, contact.b, phase);
		}

		// OnTriggerEnter (enter) or OnTriggerExit(Collider of the other) to both objects.
		public static bool Trigger(GameObject a, GameObject b, bool enter)
		{
			return Trigger(a, b, enter ? "OnTriggerEnter" : "OnTriggerExit");
		}

		static bool Trigger(GameObject a, GameObject b, string message)
		{
			Collider ca = ContactCollider(a, true), cb = ContactCollider(b, true);
			if (!CanTouch(a, ca, b, cb))
				return false;
			SendContact(ca, message, cb);
			SendContact(cb, message, ca);
			return true;
		}

		// OnCollisionEnter, OnCollisionStay or OnCollisionExit(Collision), phase "Enter", "Stay" or "Exit".
		public static bool Collide(GameObject a, GameObject b, string phase)
		{
			Collider ca = ContactCollider(a, false), cb = ContactCollider(b, false);
			if (!CanTouch(a, ca, b, cb))
				return false;
			string p = phase.ToLowerInvariant();
			string message = p == "enter" ? "OnCollisionEnter" : p == "stay" ? "OnCollisionStay" : p == "exit" ? "OnCollisionExit" : null;
			if (message == null)
			{
				Debug.LogError("EngineHost.Collide: unknown phase " + phase);
				return false;
			}
			SendContact(ca, message, MakeCollision(ca, cb));
			SendContact(cb, message, MakeCollision(cb, ca));
			return true;
		}

		// The object's collider (or its children's when it has none), an enabled trigger first for a
		// trigger contact, an enabled solid one first for a collision.
		static Collider ContactCollider(GameObject go, bool trigger)
		{
			if (go == null)
				return null;
			Collider[] colliders = go.GetComponents<Collider>();
			if (colliders.Length == 0)
				colliders = go.GetComponentsInChildren<Collider>();
			Collider enabled = null;
			foreach (Collider c in colliders)
			{
				if (!c.enabled)
					continue;
				if (c.isTrigger == trigger)
					return c;
				if (enabled == null)
					enabled = c;
			}
			if (enabled != null)
				return enabled;
			return colliders.Length > 0 ? colliders[0] : null;
		}

		static bool CanTouch(GameObject a, Collider ca, GameObject b, Collider cb)
		{
			if (ca == null || cb == null)
			{
				Debug.LogError("EngineHost: no Collider on " + (ca == null ? (a != null ? a.name : "null") : (b != null ? b.name : "null")));
				return false;
			}
			if (!ca.enabled || !cb.enabled || !ca.gameObject.activeInHierarchy || !cb.gameObject.activeInHierarchy)
				return false;
			return !Physics.GetIgnoreCollision(ca, cb);
		}

		static Collision MakeCollision(Collider self, Collider other)
		{
			Bounds mine = self.bounds, theirs = other.bounds;
			Vector3 point = theirs.ClosestPoint(mine.center);
			Vector3 normal = mine.center - point;
			if (normal.sqrMagnitude < 1E-10f)
				normal = mine.center - theirs.center;
			normal = normal.sqrMagnitude < 1E-10f ? Vector3.up : normal.normalized;
			Rigidbody rs = self.attachedRigidbody, ro = other.attachedRigidbody;
			Vector3 relative = (ro != null ? ro.velocity : Vector3.zero) - (rs != null ? rs.velocity : Vector3.zero);
			return new Collision(other, new ContactPoint[] { new ContactPoint(point, normal, self, other) }, relative);
		}

		static void SendContact(Collider self, string message, object argument)
		{
			GameObject go = self.gameObject;
			go.SendMessage(message, argument, SendMessageOptions.DontRequireReceiver);
			Rigidbody body = self.attachedRigidbody;
			if (body != null && body.gameObject != go)
				body.gameObject.SendMessage(message, argument, SendMessageOptions.DontRequireReceiver);
		}
	}
}
