/*
 * Defines a MonoBehaviour with an empty Start and no other members.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Security;
using Facebook.Unity;
using Firebase.Analytics;

public class InAppController : MonoBehaviour {

    void Start () {
    }
	
}
