using UnityEngine;

/// <summary>
/// Sits on each mission entry; MissionInitializer sets them up one per frame.
/// </summary>
public class SingleMissionScript : MonoBehaviour {

    public void InitializeMission () {
        gameObject.SetActive(true);
    }

}
