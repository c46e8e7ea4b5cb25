// Stand-in of the engine enums src uses: SendMessageOptions, KeyCode, TouchPhase, RuntimePlatform, NetworkReachability, LogType.
namespace UnityEngine
{
	/// <summary>
	/// Only some members of Unity's enums are defined here; KeyCode, for one, has just five keys.
	/// </summary>
	public enum SendMessageOptions
	{
		RequireReceiver = 0,
		DontRequireReceiver = 1
	}

	public enum KeyCode
	{
		Return = 13,
		Escape = 27,
		Space = 32,
		LeftShift = 304,
		LeftControl = 306
	}

	public enum TouchPhase
	{
		Began = 0,
		Moved = 1,
		Stationary = 2,
		Ended = 3,
		Canceled = 4
	}

	public enum RuntimePlatform
	{
		IPhonePlayer = 8,
		Android = 11,
		LinuxPlayer = 13
	}

	public enum NetworkReachability
	{
		NotReachable = 0,
		ReachableViaLocalAreaNetwork = 2
	}

	public enum LogType
	{
		Error = 0,
		Assert = 1,
		Warning = 2,
		Log = 3,
		Exception = 4
	}
}
