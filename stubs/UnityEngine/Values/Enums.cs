// Stand-in for the Unity engine (UnityEngine): the engine enums LogType, RuntimePlatform, KeyCode and ForceMode2D.
namespace UnityEngine
{
	public enum LogType
	{
		Error = 0,
		Assert = 1,
		Warning = 2,
		Log = 3,
		Exception = 4
	}

	public enum RuntimePlatform
	{
		IPhonePlayer = 8,
		Android = 11
	}

	public enum KeyCode
	{
		Escape = 27
	}

	public enum ForceMode2D
	{
		Force = 0,
		Impulse = 1
	}
}
