/*
 * Rotates the object by rotationAmount Euler degrees every frame, so the spin speed depends on
 * frame rate.
 */
using UnityEngine;

public class RotatePowerBar : MonoBehaviour 
{
	public Vector3 rotationAmount;
	
	void Update () 
	{
		transform.Rotate(rotationAmount);
	}

}
