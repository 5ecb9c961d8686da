using UnityEngine;

public class Array : MonoBehaviour {

	//声明一个二维数组
	public int[ , ] meow = new int[3,3];
	
	// Update is called once per frame
	void Update () {
	}
}
