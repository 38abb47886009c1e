// Stand-in for the ad services manager and the native messages binding of the ad SDK, which cannot be
// had here: each prints what it is asked.
using UnityEngine;

public class ServicesManager
{
	public static ServicesManager Instance = new ServicesManager();

	public void EnableAdButtonObjects()
	{
		EngineHost.Print("services: enable ad buttons");
	}
}

public class ZenvirixOtherMessagesBinding
{
	public static void sendMessage(string message)
	{
		EngineHost.Print("native: " + message);
	}
}
