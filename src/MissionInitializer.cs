/*
 * Initializes every mission in the array in order, one per frame, through a coroutine that
 * InitializeAll starts.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MissionInitializer : MonoBehaviour {

    public SingleMissionScript[] missions;

	public void InitializeAll () {
        StartCoroutine(InitializeMissions());
	}
	
    public IEnumerator InitializeMissions ()
    {
        for (int i = 0; i < missions.Length; i++)
        {
            missions[i].InitializeMission();
            // Waiting for the end of the frame spreads the work, so each mission initializes on
            // its own frame.
            yield return new WaitForEndOfFrame();
        }
    }

}
