/*
 * Shows a combo count such as 3x and plays the combo sound, only for combos above one.
 */
using UnityEngine;

public class ComboParticleTextyZingZing : MonoBehaviour 
{

	public AudioSource daComboSound;
	public TextMesh daComboText;
		
	public void SetCombo( int aCombo )
	{
		if ( aCombo > 1 )
		{
			daComboText.text = aCombo + "x";
			daComboSound.Play();
		}
	}
	
	
	
}
