using UnityEngine;
using System.Collections;

public class PoolTest : MonoBehaviour
{
	public EnemyFormationWave wave;

	// Use this for initialization
	IEnumerator Start()
	{
		// The wave is only initialised after global data has finished loading, since enemy setup
		// reads from it.
		GlobalVariables.CheckExist();
		while(!GlobalVariables.Instance.IsLoaded)
        {
			yield return null;
        }

		wave.Init();
		wave.PreLoadEnemies();
		
	}
	
	// Update is called once per frame
	void Update()
	{
		// Runs from the first frame, before Init has run, so the wave must tolerate updates while
		// loading.
		wave.UpdateWave(Time.deltaTime);
    }
}
