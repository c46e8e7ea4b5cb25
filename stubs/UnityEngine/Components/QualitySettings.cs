// Stand-in of UnityEngine.QualitySettings: keeps the quality level set; nothing changes in rendering.
namespace UnityEngine
{
	public static class QualitySettings
	{
		static int s_Level;

		public static int GetQualityLevel() { return s_Level; }

		public static void SetQualityLevel(int index, bool applyExpensiveChanges = true) { s_Level = index; }
	}
}
