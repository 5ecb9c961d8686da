using UnityEngine;

public class AnimationTest : MonoBehaviour {

	// Use this for initialization
	public float animationTime;
	public AnimationState testState;
	void Start () {
		// Needs a clip named "test". Speed zero lets animationTime set the frame directly.
		testState = this.animation["test"];
		testState.speed = 0;
	}
	
	// Update is called once per frame
	void Update () {
		testState.time = animationTime;
	}
}
