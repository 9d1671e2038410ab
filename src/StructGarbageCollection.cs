/*
 * Every frame, overwrites a million-element Vector3 array in place with random coordinates from 0
 * to 500.
 */
using UnityEngine;

public class StructGarbageCollection : MonoBehaviour {
	Vector3[] myArray = new Vector3[1000000];
	void Update()
	{        
		for (int i = 0; i < myArray.Length; i++) {
			myArray [i] = new Vector3 (Random.Range (0f, 500f), Random.Range (0f, 500f), Random.Range (0f, 500f));
        }
    }
}
