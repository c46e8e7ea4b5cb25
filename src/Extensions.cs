using UnityEngine;

public static class Extensions
{
	/// <summary>
	/// Finds a descendant of parent at any depth by name, searching each level before the next
	/// (inactive ones too); null when there is none.
	/// </summary>
	public static Transform FindDeepChild(Transform parent, string name)
	{
		Transform result = parent.Find(name);
		if (result != null)
			return result;
		foreach (Transform child in parent)
		{
			result = FindDeepChild(child, name);
			if (result != null)
				return result;
		}
		return null;
	}
}
