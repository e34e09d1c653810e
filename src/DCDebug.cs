using UnityEngine;

/// <summary>
/// Dcs the debug.
/// </summary>
public static class DCDebug
{
	//필요시 PublicData 에서 이값을 조정함.(게임 실행중)
	/// <summary>
	/// The is log available.
	/// </summary>
	public static bool isLogAvailable;

	/// <summary>
	/// Log the specified str.
	/// </summary>
	/// <param name="str">String.</param>
	public static void Log(string str)
	{
		// The flag is off by default, so nothing is logged until the flag is set.
		if (isLogAvailable)
		{
			Debug.Log(str);
		}
	}
}
