/*
 * Each LateUpdate builds a new IK1JointAnalytic, solves the bones toward the target, then sets the
 * wrist to the fixed Euler rotation.
 */
using UnityEngine;

public class TestIK : MonoBehaviour {
	
	public Transform target;
	public Transform[] bones;
	public Transform wrist;
	public Vector3 rotation = new Vector3(-40f, -45f, -48f);

	void Update () {
		
	}
	
	void LateUpdate () {
		IKSolver newSolver = new IK1JointAnalytic();
		newSolver.Solve(bones, target.position);
		wrist.rotation = Quaternion.Euler(rotation);
	}
}
