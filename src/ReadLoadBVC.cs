/*
 * At startup, replaces BVC's default "0" with the text of the BVCText resource and logs it.
 */
using UnityEngine;

public static class ReadLoadBVC{
	[RuntimeInitializeOnLoadMethod]
	static void LoadBVC()
	{
		TextAsset textAsset = (TextAsset)Resources.Load ("BVCText", typeof(TextAsset));
		BVC = textAsset.text;
		Debug.LogFormat ("BVC: {0}", BVC);

	}
	public static string BVC = "0";
}
