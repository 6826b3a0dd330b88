/*
 * Casts a ray from the hand model's second finger (fingers[1]) every 0.05 seconds, marks the hit
 * with a hover point and line, then stops casting and shows a yes/no panel near the camera. The
 * isTeleporting flag, the stored hit and the panel are shared state: the yes button moves the
 * player to that hit, and both buttons destroy the panel and clear the flag so casting resumes.
 */
using Leap.Unity;
using Leap.Unity.Interaction;
using UnityEngine;
using UnityEngine.UI;

public class VRFingerTeleport : MonoBehaviour {
    HandModel leftHandModel;
    HandModel rightHandModel;
    Leap.Hand leftHand;
    public GameObject VRPlayer;
    RaycastHit hit;

    public GameObject HoverPoint;
    FingerModel finger;
    public LineRenderer _line;
    private float lastRaycastUpdate;
    float raycastUpdateRate = 0.05f;
    public GameObject teleportQuestion;
    bool isTeleporting;
    GameObject question;

    void Start () {
        leftHandModel = GetComponent<HandModel>();
        leftHand = leftHandModel.GetLeapHand();

        if (leftHand == null) {
            Debug.LogError("No leap_hand founded");
        }

        _line = gameObject.GetComponent<LineRenderer>();
    }
	
    private void Update()
    {
        // Throttles raycasts to about 20 per second instead of one per frame.
        if (Time.time - lastRaycastUpdate > raycastUpdateRate)
        {
            lastRaycastUpdate = Time.time;
            doTeleport();
        }

        // Stops the player sinking below y 0 by putting it back at height 0.5.
        if(VRPlayer.transform.position.y < 0)
        {
            VRPlayer.transform.position = new Vector3(VRPlayer.transform.position.x, 0.5f, VRPlayer.transform.position.z);
        }
    }

    private void doTeleport()
    {
        if (!isTeleporting)
        {
            finger = leftHandModel.fingers[1];

            if (Physics.Raycast(finger.GetTipPosition(), finger.GetRay().direction, out hit))
            {
                Debug.DrawRay(finger.GetTipPosition(), finger.GetRay().direction, Color.red);
                HoverPoint.transform.position = hit.point;

                _line.SetPosition(0, finger.GetTipPosition());
                _line.SetPosition(1, hit.point);

                isTeleporting = true;
                CreateTeleportUI();
            }
        }
    }

    private void CreateTeleportUI()
    {
        question = Instantiate(teleportQuestion);

        // Only the panel's first child is searched: its first grandchild's button gets
        // TeleportYes, its second gets TeleportNo, then both loops stop.
        foreach(Transform t in question.transform)
        {
            int count = 0;
            foreach(Transform tn in t)
            {
                if (count == 1)
                {
                    tn.GetComponent<InteractionButton>()._OnPress.AddListener(TeleportNo);
                    break;
                }

                if (count == 0)
                {
                    tn.GetComponent<InteractionButton>()._OnPress.AddListener(TeleportYes);
                    ++count;
                }
            }

            break;
        }

        Transform transformCamera = GameObject.Find("Main Camera").transform;
        question.transform.SetParent(transformCamera);
        question.transform.position = transformCamera.position;
        question.transform.localPosition = new Vector3(0.75f, 0f, 0.35f);
        question.transform.eulerAngles = transformCamera.eulerAngles;
    }

    private void TeleportYes()
    {
        // Lifts the player 2 units off the surface along its normal, e.g. a floor hit at (3,0,5)
        // gives (3,2,5).
        VRPlayer.transform.position = hit.point + hit.normal * 2;
        Destroy(question);
        question = null;
        isTeleporting = false;
    }

    private void TeleportNo()
    {
        Destroy(question);
        question = null;
        isTeleporting = false;
    }

    public void ToggleTeleport(bool v)
    {
        _line.enabled = v;

        // Turning off also closes any open question panel.
        if (!v)
        {
            TeleportNo();
        }

        // A disabled component gets no Update calls, so no raycasts run until
        // ToggleTeleport(true).
        this.enabled = v;
    }
}
