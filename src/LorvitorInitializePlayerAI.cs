using UnityEngine;

public static class LorvitorInitializePlayerAI
{
	[RuntimeInitializeOnLoadMethod]
	static void RunPlayerAI() 
	{
	}
}
