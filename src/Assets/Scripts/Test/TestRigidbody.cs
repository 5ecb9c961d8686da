/*
 * Moves the object along world x at one unit per second, whatever the frame rate.
 */
using UnityEngine;

public class TestRigidbody : MonoBehaviour {

	void Update () {
		Vector3 pos = transform.position;
		pos.x += Time.deltaTime ;
		transform.position = pos;
	}
}
