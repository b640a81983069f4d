/*
 * Spins its object about the Z axis at rotationSpeed degrees per second.
 */
using UnityEngine;

public class Rotator : MonoBehaviour {

	public int rotationSpeed = 45;

	void Update () {
		transform.Rotate(0, 0, rotationSpeed * Time.deltaTime);
	}
}
