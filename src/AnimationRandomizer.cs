/*
 * Starts this object's current animation at a random point in its cycle, so copies of the same
 * animation do not play in step.
 */
using UnityEngine;

public class AnimationRandomizer : MonoBehaviour {

	// Use this for initialization
	void Start ()
    {
        Animator anim = GetComponent<Animator>();
        AnimatorStateInfo state = anim.GetCurrentAnimatorStateInfo(0);
        anim.Play(state.fullPathHash, -1, Random.Range(0f, 1f));
    }
	
	// Update is called once per frame
	void Update () {
		
	}
}
