/// <summary>
/// Sizes shared by the level objects' command lists.
/// </summary>
public static class ComponentDefs
{
	public const int maxNumComponents = 3;
}
