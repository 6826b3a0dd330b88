using UnityEngine;

public class TestScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    /// <summary>
    /// Only logs a message, so it can serve as a button press listener.
    /// </summary>
    public void PressA()
    {
        Debug.Log("interactionbutton YEET");
    }
}
