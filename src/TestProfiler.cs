/*
 * Survives scene loads and shows, on every GUI pass, labels with the profiler's used heap size and
 * the managed heap's reserved and used sizes in bytes.
 */
using UnityEngine;

public class TestProfiler : MonoBehaviour
{
	void Awake()
	{
		DontDestroyOnLoad(gameObject);
		Profiler.enabled = true;
	}

	void OnGUI()
	{
		GUI.Label(new Rect(20, 20, 300, 20), "Test");

		uint usedHeapSize = Profiler.usedHeapSize;
		GUI.Label(new Rect(20, 40, 300, 20), "used Heap Size : " + usedHeapSize);

		uint monoHeapSize = Profiler.GetMonoHeapSize();
		GUI.Label(new Rect(20, 60, 300, 20), "mono Heap Size : " + monoHeapSize);

		uint monoUsedSize = Profiler.GetMonoUsedSize();
		GUI.Label(new Rect(20, 80, 300, 20), "mono used Size : " + monoUsedSize);
	}
}
