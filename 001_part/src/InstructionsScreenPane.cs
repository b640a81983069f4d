/*
 * Builds an instructions pane by loading the screen prefab named in the node's screenLocation
 * attribute and placing an instance of it as a child at the pane's origin.
 */
using UnityEngine;

public class InstructionsScreenPane : BackNextSettable {

	public GameObject icon;
	
	protected Texture2D mTexture;
	
	public override void SetupFromXmlNode (XMLNode aNode) {	
		string prefabLocation = aNode.GetUnescapedValue("@screenLocation");
		GameObject dynamicPrefab = (GameObject)Resources.Load("XArmWorlds/XArmInstructionsWorld/Screens/" + prefabLocation);				

		GameObject newGameObject = (GameObject)Instantiate(dynamicPrefab, new Vector3(0, 0, 0), dynamicPrefab.transform.rotation);
		newGameObject.transform.parent = transform;
		// The instance was created at the world origin, so after parenting it is moved to the
		// pane's local origin.
		newGameObject.transform.localPosition = new Vector3(0, 0, 0);		
	}
}
