/*
 * Turns the main camera toward t every frame, in edit mode too.
 */
using UnityEngine;

[ExecuteInEditMode]public class LookAtEditorCamera : MonoBehaviour {

	public Camera cam;
	public Transform t;

	void Start(){
        cam = Camera.main;
	}

	void Update () {
		if(t != null) cam.transform.LookAt(t);
	}
}
