/*
 * Plays the frame animation with a callback that tweens its object, whose own callback asks the
 * transition manager for the next scene.
 */
using UnityEngine;

public class SimpleAnimationPreloader : MonoBehaviour {
    public FramesAnimationUI animationObject;
    void Start () {
        animationObject.play( true, () => Utils.playTween(animationObject.gameObject, true, null, a=> CustomUnitySingletonPersistent<TransitionManager>.Instance.nextScene()));
    }
}
