/*
 * On start, slides this object from where it is to TargetPos over half a second while easing its
 * scale to one, advancing one step per frame.
 */
using UnityEngine;
using System.Collections;

public class LifeMoveToTarget : MonoBehaviour {
	public Transform TargetPos;
	// Use this for initialization
	void Start () {
		StartCoroutine (MoveToTarget (0.5f));
	}

	IEnumerator MoveToTarget(float duration)
	{
		Vector3 currentPos = transform.position;
		Vector3 locScale = transform.localScale;
		float t = 0;
		while(t < 1f)
		{
			// Time.deltaTime / duration adds each frame's share of the half second, so t runs from
			// 0 to 1. Lerp clamps any overshoot past 1, so the object ends exactly at the target.
			t += Time.deltaTime / duration;
			transform.position = Vector3.Lerp(currentPos,TargetPos.position, t);
			transform.localScale = Vector3.Lerp (locScale, Vector3.one, t);
			yield return null;
		}
	}

}
