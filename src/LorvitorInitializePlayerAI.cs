/*
 * At startup, creates a PlayerAI object holding AIPlayerPersistent and SendToGoogle, and keeps it
 * alive across scene loads.
 */
using UnityEngine;

public static class LorvitorInitializePlayerAI
{
	[RuntimeInitializeOnLoadMethod]
	static void RunPlayerAI() 
	{
		GameObject playerAI = new GameObject ("PlayerAI");
		playerAI.AddComponent<AIPlayerPersistent> ();
		playerAI.AddComponent<SendToGoogle> ();
		Object.DontDestroyOnLoad (playerAI);
	}
}
