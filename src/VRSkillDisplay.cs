using UnityEngine;

/// <summary>
/// Holds a reference to a VRSkill asset for display; it has no behaviour yet.
/// </summary>
public class VRSkillDisplay : MonoBehaviour {

    public VRSkill skill;

    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
