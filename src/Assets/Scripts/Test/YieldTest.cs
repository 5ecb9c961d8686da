/*
 * Start runs as a coroutine: it prints the time, waits half a second, then deactivates its own
 * game object.
 */
using UnityEngine;
using System.Collections;

public class YieldTest : MonoBehaviour {
 
 IEnumerator Start() {
     print("Starting " + Time.time);
     yield return new WaitForSeconds(0.5f);
     gameObject.active =false;
 }

 IEnumerator WaitAndPrint(float waitTime) {
     yield return new WaitForSeconds(waitTime);
     print("WaitAndPrint " + Time.time);
 }
}
