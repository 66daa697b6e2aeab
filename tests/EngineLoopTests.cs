/*
 * Checks the order of a behaviour's messages: AddComponent on a new active object runs Awake at
 * once, and two frame steps then add one Start followed by two Updates.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class Recorder : MonoBehaviour
{
	public List<string> calls = new List<string>();
	void Awake() { calls.Add("Awake"); }
	void Start() { calls.Add("Start"); }
	void Update() { calls.Add("Update"); }
}

public class EngineLoopTests
{
	[Fact]
	public void FrameLoopRunsAwakeStartThenUpdate()
	{
		EngineLoop.Clear();
		Recorder r = new GameObject("r").AddComponent<Recorder>();
		Assert.Equal(new[] { "Awake" }, r.calls);
		EngineLoop.Steps(2);
		Assert.Equal(new[] { "Awake", "Start", "Update", "Update" }, r.calls);
	}
}
