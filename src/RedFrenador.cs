/*
 * Slows objects tagged Ball inside a net trigger. Entering shows the ghost colliders and halves
 * the ball's velocity. Staying replaces one velocity axis, chosen by netPosition, with the one
 * from the Rigidbody that GetComponentInParent finds. Leaving hides the colliders and divides the
 * velocity by three.
 */
using UnityEngine;

public class RedFrenador : MonoBehaviour {

	/// <summary>
	/// Chooses which velocity axis OnTriggerStay copies from the Rigidbody found through
	/// GetComponentInParent.
	/// </summary>
	public NET_POS netPosition;

	public enum NET_POS{
		TOP = 0,
		BACK = 1,
		LEFT = 2,
		RIGHT = 3
	}

	public GameObject[] ghostColliders;
	// Use this for initialization
	void Start () {
		for(int i = 0; i < ghostColliders.Length; i++){
			ghostColliders[i].SetActive(false);
		}
	}

	void OnTriggerEnter(Collider col){
		if(col.CompareTag("Ball")){
			for(int i = 0; i < ghostColliders.Length; i++){
				ghostColliders[i].SetActive(true);
			}
			// For example, entering at (4, 2, 6) leaves the ball moving at (2, 1, 3).
			col.GetComponent<Rigidbody>().velocity = col.GetComponent<Rigidbody>().velocity / 2f;

		}
	}

	void OnTriggerStay(Collider col){
		if(col.CompareTag("Ball")){
			Vector3 ballVel = col.GetComponent<Rigidbody>().velocity;

			switch(netPosition){
				case NET_POS.TOP:
     				Vector3 velTop = col.GetComponent<Rigidbody>().velocity;
     				// Only the y speed follows that Rigidbody, and the ball keeps its own x and z.
     				velTop.Set(ballVel.x, GetComponentInParent<Rigidbody>().velocity.y, ballVel.z);
     				col.GetComponent<Rigidbody>().velocity = velTop;
     				break;

				case NET_POS.BACK:
					Vector3 velBack = col.GetComponent<Rigidbody>().velocity;
					velBack.Set(ballVel.x, ballVel.y, GetComponentInParent<Rigidbody>().velocity.z);
					col.GetComponent<Rigidbody>().velocity = velBack;
					break;

				case NET_POS.LEFT:
				case NET_POS.RIGHT:
	     			Vector3 velSide = col.GetComponent<Rigidbody>().velocity;
	     			// Side nets also halve z on every physics step the ball stays, so z shrinks
	     			// quickly.
	     			velSide.Set(GetComponentInParent<Rigidbody>().velocity.x, ballVel.y ,ballVel.z/2f);
	     			col.GetComponent<Rigidbody>().velocity = velSide;
	     			break;
			}
		}
	}

	void OnTriggerExit(Collider col){
		if(col.CompareTag("Ball")){
			for(int i = 0; i < ghostColliders.Length; i++){
				ghostColliders[i].SetActive(false);
			}

			col.GetComponent<Rigidbody>().velocity = col.GetComponent<Rigidbody>().velocity / 3f;
		}
	}
}
