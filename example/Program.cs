// Plays the engine's part for the scripts: the player settings, the load-time methods, a scene set as the inspector would,
// then one frame of one second for each line of standard input: u, enter N, exit N, data V1|V2|...|V21, or nothing.
using System.Linq;
using System.Reflection;
using UnityEngine;

Application.identifier = "com.example.playerai";
Application.version = "1.0";
foreach (MethodInfo method in typeof(SendToGoogle).Assembly.GetTypes().SelectMany(type => type.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)))
	if (method.IsDefined(typeof(RuntimeInitializeOnLoadMethodAttribute)))
		method.Invoke(null, null);

typeof(SendToGoogle).GetField("BASE_URL", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(SendToGoogle.Instance, args[0] + "formResponse");
SendLog logger = new GameObject("Logger").AddComponent<SendLog>();
logger.postDataURL = args[0] + "WriteLog.php";
if (args.Length > 1)
	logger.log = args[1];
AIPlayer player = new GameObject("Player").AddComponent<AIPlayer>();
// One slot per cell GridObj0 to GridObj3; in the tests, GridObj2 fills slot 2.
player.detectionArray = new GameObject[4];
GameObject grid = new GameObject("Grid");
grid.transform.parent = player.transform;
GameObject[] cells = new GameObject[4];
for (int i = 0; i < cells.Length; i++)
{
	cells[i] = new GameObject("GridObj" + i);
	cells[i].transform.parent = grid.transform;
	cells[i].AddComponent<GridObjectController>();
}
Collider visitor = new GameObject("Visitor").AddComponent<Collider>();
// The stub engine never sends Start itself.
logger.gameObject.SendMessage("Start");

Time.deltaTime = 1;
string line;
while ((line = System.Console.ReadLine()) != null)
{
	// The limit of 2 keeps spaces inside the data values.
	string[] words = line.Split(' ', 2);
	Input.keyDown = line == "u" ? KeyCode.U : KeyCode.None;
	if (words[0] == "enter" || words[0] == "exit")
		cells[int.Parse(words[1])].SendMessage(words[0] == "enter" ? "OnTriggerEnter" : "OnTriggerExit", visitor);
	if (words[0] == "data")
	{
		string[] v = words[1].Split('|');
		// Needs all 21 values: fewer throws, and any extra are ignored.
		SendToGoogle.Instance.SetData(v[0], v[1], v[2], v[3], v[4], v[5], v[6], v[7], v[8], v[9], v[10], v[11], v[12], v[13], v[14], v[15], v[16], v[17], v[18], v[19], v[20]);
	}
	SendToGoogle.Instance.gameObject.SendMessage("Update");
	// Empty slots print "-", e.g. "- - Visitor -".
	System.Console.WriteLine(string.Join(" ", player.detectionArray.Select(cell => cell ? cell.name : "-")));
}
