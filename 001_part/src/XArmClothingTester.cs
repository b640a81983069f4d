/*
 * At Start, passes fixed item numbers for shorts, boots, shirt and tattoo to the assigned
 * customizer.
 */
using UnityEngine;

public class XArmClothingTester : MonoBehaviour {
	
	public XArmCustomizer mCustomizer;
	
	// Use this for initialization
	void Start () {
		mCustomizer.SetShorts(11);
		mCustomizer.SetBoots(14);	
		mCustomizer.SetShirt(18);	
		mCustomizer.SetTattoo(1);
		
	}
}
