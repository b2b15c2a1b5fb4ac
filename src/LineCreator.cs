using UnityEngine;

public class LineCreator : MonoBehaviour {
	public Transform LevelsParent;

	private LineRenderer myline;
	// Use this for initialization
	void Start () {
		myline = gameObject.GetComponent<LineRenderer>();
		myline.SetVertexCount(LevelsParent.childCount);
		myline.sortingOrder = 4;
		myline.sortingLayerName = "UI";
		for( int a = 0; a < LevelsParent.childCount; a++)
		{
			// Vertex a goes to child "Level (a+1)", so children must be named from one with no
			// gaps.
			myline.SetPosition (a, LevelsParent.Find ("Level ("+(a+1)+")").position);
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
