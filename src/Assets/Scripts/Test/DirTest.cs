/*
 * Each frame, turns the object so its local x-axis points along dir.
 */
using UnityEngine;

public class DirTest : MonoBehaviour {

	public Vector3 dir;
	void Update () {
		transform.right = dir;
	}
}
