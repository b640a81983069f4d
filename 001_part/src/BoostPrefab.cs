/*
 * Fills a boost pane from an XML node. It sets the name and description texts, then builds a
 * second text listing each positive stat increase followed by the cost. Finally it loads a model
 * prefab named by the boost's slug and attaches it as a child of this pane.
 */
using UnityEngine;

public class BoostPrefab : BackNextSettable {
	
	public TextMesh nameText;
	
	public TextMesh descriptionText;
	
	public TextMesh increaseAndCostText;
	
	public TextMesh costText;

	protected GameObject mDynamicGameObject;

	public override void SetupFromXmlNode (XMLNode aNode) {
		
		nameText.text = aNode.GetUnescapedValue("@boost_name");
		
		string descriptionString = Toolchest.CONVERTBRSTOLINEBREAKS(aNode.GetUnescapedValue("@boost_description"));
		
		// int.Parse throws if any of these five attribute texts is not an integer.
		int staminaValue = int.Parse(aNode.GetUnescapedValue("@boost_stamina"));
		int strengthValue = int.Parse(aNode.GetUnescapedValue("@boost_strength"));
		int punchingValue = int.Parse(aNode.GetUnescapedValue("@boost_punching"));
		int kickingValue = int.Parse(aNode.GetUnescapedValue("@boost_kicking"));
		// The value read from "@boost_mental" is shown under the label Pinning below.
		int pinningValue = int.Parse(aNode.GetUnescapedValue("@boost_mental"));

		descriptionText.text = descriptionString;
			
		// The description text is already assigned, so the variable is cleared and reused to build
		// the increase-and-cost text.
		descriptionString = string.Empty;
						
		// Zero and negative values are left out. For example, stamina 3 with the other stats at 0
		// gives "\n + 3 Stamina \n\nCost: " followed by the cost.
		if(staminaValue > 0) {
			descriptionString +=  "\n + " + staminaValue + " Stamina ";
		}
		if(strengthValue > 0) {
			descriptionString +=  "\n + " + strengthValue + " Strength ";
		}		
		if(punchingValue > 0) {
			descriptionString +=  "\n + " + punchingValue + " Punching ";
		}	
		if(kickingValue > 0) {
			descriptionString +=  "\n + " + kickingValue + " Kicking ";
		}	
		if(pinningValue > 0) {
			descriptionString +=  "\n + " + pinningValue + " Pinning ";
		}		
		
		
		descriptionString += "\n\nCost: " + aNode.GetUnescapedValue("@boost_cost"); 
		
		increaseAndCostText.text = descriptionString;

		GameObject dynamicPrefab = (GameObject)Resources.Load("XArmWorlds/XArmBoostsWorld/Prefabs/" + aNode.GetUnescapedValue("@boost_slug"));



		// Resources.Load returns null when no prefab exists at that path, so a boost without a
		// model gets no child object.
		if(dynamicPrefab) {
			mDynamicGameObject = (GameObject)Instantiate(dynamicPrefab, dynamicPrefab.transform.position, dynamicPrefab.transform.rotation);
			mDynamicGameObject.transform.parent = transform;		
			// Setting the child's local position to the prefab's own position keeps the offset
			// authored in the prefab relative to this pane.
			mDynamicGameObject.transform.localPosition = dynamicPrefab.transform.position;
		}
	}
	
	private void BustOutTemp() {
	}
}
