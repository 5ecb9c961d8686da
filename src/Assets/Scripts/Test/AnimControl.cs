/*
 * Freezes two clips by setting their speed to 0, then each frame poses both at the same fraction
 * of their length; animRate 0.5 shows each clip's midpoint.
 */
using UnityEngine;

public class AnimControl : MonoBehaviour {

	// Use this for initialization
	public float animRate;
	public Transform shentiTF;
	public Transform geboTF;
	public AnimationState shentiAnim;
	public AnimationState geboAnim;
	
	public string shentiAnimName;
	public string geboAnimName;
	
	void Start () {
		shentiAnim = shentiTF.animation[shentiAnimName];
		geboAnim = geboTF.animation[geboAnimName];
		shentiAnim.speed = 0;
		geboAnim.speed = 0;
		animRate = 0.5f;
	}
	
	// Update is called once per frame
	void Update () {
		shentiAnim.time = shentiAnim.length*animRate;
		geboAnim.time = geboAnim.length*animRate;
	}
}
