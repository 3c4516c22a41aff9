/*
 * Collects one set of gameplay statistics as strings and posts them as a Google Forms response,
 * one form entry per value. Callers hand the values to SetData, which also stamps the app
 * identifier, version and ReadLoadBVC.BVC before calling Send; pressing U in Update calls Send
 * with whatever is stored. Send is gated by onlyOnce: a send clears it and Update reopens it after
 * just over two seconds, so Send calls inside that window do nothing. Post runs as a coroutine and
 * waits for the request without reading its result.
 */
using UnityEngine;
using System.Collections;

public class SendToGoogle : MonoBehaviour
{
	/// <summary>
	/// Set to the first instance that wakes; later ones leave it unchanged but still run their own
	/// Update.
	/// </summary>
	public static SendToGoogle Instance;
	/// <summary>
	/// Seconds since the last send, advanced only while onlyOnce is false and reset when the gate
	/// reopens.
	/// </summary>
	private float timer;
	/// <summary>
	/// True means Send may post; if set false in the inspector, the first send is possible only
	/// after the two-second wait.
	/// </summary>
	[SerializeField]
	private bool onlyOnce = true;
	[SerializeField]
	private string BASE_URL = "https://docs.google.com/forms/d/e/FORM_ID_PLACEHOLDER/formResponse";

	/* Player Version should be the same as the build version in unity -> cause this code reads that, no matter special chars or lenght of number */

	private string Name = "no data", Version = "no data", BVC = "no data", Level = "no data";
	/// <summary>
	/// Every field starts as "no data", so pressing U before SetData posts "no data" in each entry.
	/// </summary>
	private string TimeToFinishLevel = "no data";
	private string AmmoWatches = "no data", DeathWatches = "no data", WeaponsPicked = "no data", AmmosPicked = "no data", HealthsPicked = "no data";
	private string ShotsFired = "no data", Accuracy = "no data";

	private string AverageDieTime = "no data", LowDieTime = "no data", DeathTimeArray = "no data", DeathPlacesArray = "no data";

	private string AverageAmmoTime = "no data", LowAmmoTime = "no data", AmmoPlaceLow = "no data", AmmoPlacesArray = "no data";

	private string DistanceBtwDeathsArray = "no data", DistanceBtwAmmoArray = "no data";

	private string MapURL = "no data";
	private string realAccuracy_s = "no data";

	private void Awake ()
	{
		if (Instance)
		{
			
		} else
		{
			Instance = this;
		}
	}
	private void Update ()
	{
		// Reopens the gate once more than two seconds pass, e.g. at 0.5 s per frame the fifth
		// frame reaches 2.5 s and sets onlyOnce back to true.
		if (onlyOnce == false)
		{
			timer += Time.deltaTime;
			if (timer > 2f)
			{
				timer = 0f;
				onlyOnce = true;
			}
		}

		// Manual trigger; it goes through the same gate, so a press inside the window does
		// nothing.
		if (Input.GetKeyDown(KeyCode.U))
		{
			Debug.LogFormat ("<color=blue>Sending data to google</color>");
			Send ();
		}
	}

	/// <summary>
	/// Stores every value even when the gate is closed, so stored values wait for the next Send,
	/// such as a U press.
	/// </summary>
	public void SetData(string level_G, string timeLog_G, string AmmoWatchesLog_G, string DeathWatchesLog_G, string WeaponsPickedLog_G, string AmmosPickedLog_G, string HealthsPickedLog_G,
		string ShotsFiredLog_G, string AccuracyLog_G, string AverageDieTimeLog_G, string LowDieTimeLog_G, string deathTimeArray_G, string deathPlacesString_G,
		string AverageAmmoTimeLog_G, string LowAmmoTimeLog_G, string AmmoPlaceLowLog_G, string ammoPlacesString_G, string DistanceBtwDeaths_G, string DistanceBtwAmmo_G,
		string MapFullURL_G, string realAccuracy_G)
	{

		Name = Application.identifier;
		Version = Application.version;
		BVC = ReadLoadBVC.BVC;
		Level = level_G;

		TimeToFinishLevel = timeLog_G;
		AmmoWatches = AmmoWatchesLog_G;
		DeathWatches = DeathWatchesLog_G;
		WeaponsPicked = WeaponsPickedLog_G;
		AmmosPicked = AmmosPickedLog_G;
		HealthsPicked = HealthsPickedLog_G;
		ShotsFired = ShotsFiredLog_G;
		Accuracy = AccuracyLog_G;

		AverageDieTime = AverageDieTimeLog_G;
		LowDieTime = LowDieTimeLog_G;
		DeathTimeArray = deathTimeArray_G;
		DeathPlacesArray = deathPlacesString_G;

		AverageAmmoTime = AverageAmmoTimeLog_G;
		LowAmmoTime = LowAmmoTimeLog_G;
		AmmoPlaceLow = AmmoPlaceLowLog_G;
		AmmoPlacesArray = ammoPlacesString_G;

		DistanceBtwDeathsArray = DistanceBtwDeaths_G;
		DistanceBtwAmmoArray = DistanceBtwAmmo_G;

		MapURL = MapFullURL_G;
		realAccuracy_s = realAccuracy_G;

		Send ();
	}

	public void Send()
	{
		// Closes the gate before starting the coroutine, so a second call in the same frame cannot
		// post twice.
		if (onlyOnce)
		{
			onlyOnce = false;
			// Values are passed as arguments when the coroutine starts, so later SetData calls do
			// not change this request.
			StartCoroutine (Post(Name, Version, BVC, Level, 
				TimeToFinishLevel, AmmoWatches, DeathWatches, WeaponsPicked, AmmosPicked, HealthsPicked, ShotsFired, Accuracy,
				AverageDieTime, LowDieTime,	DeathTimeArray, DeathPlacesArray,
				AverageAmmoTime, LowAmmoTime, AmmoPlaceLow, AmmoPlacesArray,
				DistanceBtwDeathsArray, DistanceBtwAmmoArray,
				MapURL, realAccuracy_s
				));
				
		
		}
	}

	IEnumerator Post(string name, string version, string bvc, string level, 
		string timeLog, string AmmoWatchesLog, string DeathWatchesLog, string WeaponsPickedLog, string AmmosPickedLog, string HealthsPickedLog, string ShotsFiredLog, string AccuracyLog,
		string AverageDieTimeLog, string LowDieTimeLog,	string deathTimeArray, string deathPlacesString,
		string AverageAmmoTimeLog, string LowAmmoTimeLog, string AmmoPlaceLowLog, string ammoPlacesString,
		string DistanceBtwDeaths, string DistanceBtwAmmo, 
		string MapURL, string RealAccuracy)
	{
		// Each value goes into its own fixed form entry ID; the JSON-like strings pass through
		// unchanged.
		WWWForm form = new WWWForm();

		/* All IDs are added to "prefilled" URL */
		form.AddField("entry.643253983", name);
		form.AddField("entry.1536995864", version);
		form.AddField("entry.728566669", bvc);
		form.AddField("entry.1891192937", level);

		form.AddField("entry.273792491", timeLog);
		form.AddField("entry.940789225", AmmoWatchesLog);		// Amount
		form.AddField("entry.1285771376", DeathWatchesLog);		// Amount
		form.AddField("entry.1112704049", WeaponsPickedLog);	// Amount
		form.AddField("entry.751195323", AmmosPickedLog);		// Amount
		form.AddField("entry.1485494873", HealthsPickedLog);	// Amount
		form.AddField("entry.1709031375", ShotsFiredLog);		// Amount
		form.AddField ("entry.464646996", AccuracyLog);			// Accuracy /100

		form.AddField("entry.1428747630", AverageDieTimeLog);		// Seconds
		form.AddField("entry.48208257", LowDieTimeLog);			// Seconds
		form.AddField ("entry.149706360", deathTimeArray);		//{"parentTag":"Texts","DeathTimeArray":[30.5999851226807,26.1499748229981]}
		form.AddField ("entry.1962661042", deathPlacesString);	// { "parentTag":"Vectors","DeathPlacesArray":{"x":[-15.5, -29.58],"y":[19.9,-25.95],"z":[-133,114.97]}}

		form.AddField("entry.260279047", AverageAmmoTimeLog);			// Seconds
		form.AddField("entry.1016256643", LowAmmoTimeLog);				// Seconds
		form.AddField("entry.611810427", AmmoPlaceLowLog);				// Vector3 -> {"x", "y", "z"}
		form.AddField("entry.2089447108", ammoPlacesString);	// { "parentTag":"Vectors","DeathPlacesArray":{"x":[-15.5, -29.58],"y":[19.9,-25.95],"z":[-133,114.97]}}

		form.AddField ("entry.1097706292", DistanceBtwDeaths);		// { "parentTag":"Distances","DeathDistancesArray":[256.8,252.05]}
		form.AddField ("entry.1118889163", DistanceBtwAmmo);		// { "parentTag":"Distances","DeathDistancesArray":[452.8,752.05]}

		form.AddField("entry.1043418432", MapURL);
		form.AddField("entry.1856912743", RealAccuracy);	/* REAL Accuracy */


		// Sends the encoded form body to BASE_URL; supplying post data makes WWW issue a POST.
		WWW www = new WWW(BASE_URL, form.data);

		// Logged when the request starts, before any reply; the coroutine then waits but never
		// reads the response or error.
		Debug.LogFormat ("<color=green>Data sent to google</color>");
		yield return www;
	}
}
