using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

// The engine stand-in is one state for the whole process: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts the example anew, on its own levels, and drives it with its commands.</summary>
public abstract class Session
{
	protected Session()
	{
		GameManager.gameEnded = false;
		Vungle.advertReady = false;
		Program.Start();
	}

	protected static void Do(params string[] commands) { foreach (string c in commands) Program.Execute(c); }
	protected static bool Active(string name) { return GameObject.Find(name) != null; }
	protected static T Get<T>(string name) { return GameObject.Find(name).GetComponent<T>(); }
	protected static string Text(string name) { return Get<UILabel>(name).text; }
	protected static int Pref(string key) { return PlayerPrefs.GetInt(key); }
	protected static int Track { get { return StraightEndlessGenerator.XTrack(GameObject.Find("player").transform.position.x); } }

	/// <summary>Starts a run from the menu with the car chosen.</summary>
	protected static GameManager Drive(int car = 0)
	{
		PlayerPrefs.SetInt("car", car);
		Do("press play", "wait 0.05");
		return GameManager.instance;
	}

	protected static void ClearRoad()
	{
		foreach (RoadBarrierBehaviour b in Object.FindObjectsOfType(typeof(RoadBarrierBehaviour))) Object.Destroy(b.gameObject);
	}

	protected static int Barriers { get { return Object.FindObjectsOfType(typeof(RoadBarrierBehaviour)).Length; } }
}
