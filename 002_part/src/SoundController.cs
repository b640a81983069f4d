using UnityEngine;

/// <summary>
/// Sound controller.
/// Just a teaser
/// </summary>
public class SoundController : ScriptableController
{
	/// <summary>
	/// Adds no behaviour; everything comes from ScriptableController.
	/// </summary>
	public SoundController()
	{
	}
}
