/*
 * Prints 100 integer draws from Random.Range(min, max) at start; that integer overload excludes
 * max.
 */
using UnityEngine;

public class RandomTest : MonoBehaviour {

	// Use this for initialization
	public int min;
	public int max;
	
	public int i;
	public float foo;
	
	void Start () {
		for(i = 0;i<100;i++)
		{
			foo = Random.Range(min,max);print(foo);
		}
	}
}
