/*
 * Posts the log string as the action field of a form to postDataURL once, from Start, and logs
 * either the request error or the reply.
 */
using UnityEngine;
using System.Collections;

public class SendLog : MonoBehaviour 
{
	public string postDataURL = "http://www.game-server.example/TopGame/PlayerAI/WriteLog.php";
	public string log = "No log added";
	private string URL = string.Empty;

	// Use this for initialization
	void Start () 
	{
		SendPlayerAILog ();
	}
		
	public void SendPlayerAILog()
	{
		StartCoroutine (PostData (log));
	}

	IEnumerator PostData(string action)
	{
		// A random query value makes each request URL distinct, e.g. ?var=0.4217.
		URL = string.Format("{0}?var={1}", postDataURL, Random.value.ToString());
		Debug.Log ("URL: " + URL);
		WWWForm form = new WWWForm (); 
		form.AddField ("action", action);

		WWW dataPost = new WWW (URL, form);
		Debug.Log ("SendingData");
		// Resumes once the request completes, so error and text are final when read.
		yield return dataPost;
		Debug.Log ("receiving feedback");
		if (dataPost.error != null)
		{
			Debug.Log("There was an error saving data: " + dataPost.error);
		} else
		{
			Debug.Log(dataPost.text);
		}
	}
}
