// Stand-in for the Leap Motion SDK and its Unity modules. There is no tracking device: the hand
// models and fingers are plain objects that whoever plays the hands moves, and the interaction
// parts fire when that player presses, grasps, slides or makes the gesture.
using System;
using UnityEngine;
using UnityEngine.Events;

namespace Leap
{
    public class Hand
    {
    }
}

namespace Leap.Unity
{
    public class HandModel : MonoBehaviour
    {
        /// <summary>
        /// Thumb first, then index, middle, ring and pinky.
        /// </summary>
        public FingerModel[] fingers = new FingerModel[5];
        readonly Hand hand = new Hand();

        public Hand GetLeapHand() => hand;
    }

    public class FingerModel : MonoBehaviour
    {
        public Vector3 GetTipPosition() => transform.position;
        public Ray GetRay() => new Ray(transform.position, transform.forward);
    }

    public class ExtendedFingerDetector : MonoBehaviour
    {
        public UnityEvent OnActivate = new UnityEvent();

        /// <summary>
        /// The hand shows the extended-finger pose; only an enabled detector reports it.
        /// </summary>
        public void Activate()
        {
            if (enabled)
            {
                OnActivate.Invoke();
            }
        }
    }
}

namespace Leap.Unity.Interaction
{
    public class InteractionBehaviour : MonoBehaviour
    {
        public Action OnGraspBegin;
        public Action OnGraspEnd;
    }

    public class InteractionButton : MonoBehaviour
    {
        public UnityEvent _OnPress = new UnityEvent();
    }

    public class InteractionSlider : MonoBehaviour
    {
        public float VerticalSliderPercent;
    }
}
