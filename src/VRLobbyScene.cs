using UnityEngine;
using Leap.Unity;

/// <summary>
/// Holds no behaviour, because Start and Update are empty.
/// </summary>
public class VRLobbyScene : MonoBehaviour {
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
