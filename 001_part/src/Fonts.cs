/*
 * Shared colors and constants for building text labels: GETTEXTBLOCK turns a font name and size
 * into a Resources path, loads that text prefab and hands it to the UI toolkit, then sets the
 * TextMesh anchor, alignment and color. The font, size, anchor and justification constants are the
 * values meant for its parameters.
 */
using UnityEngine;

public class Fonts {
	
	/// <summary>
	/// The three-argument Color constructor leaves alpha at 1, like the other colors here.
	/// </summary>
	public static Color COLOR_BRIGHTORANGE = new Color(0.99607843f, 0.34509805f, 0.047058824f);
	public static Color COLOR_ORANGE = new Color(0.949f, 0.77f, 0.26f, 1);
	public static Color COLOR_WHITE = new Color(0.92f, 0.92f, 0.92f, 1);
	public static Color COLOR_GREEN = new Color(0, 1, 0, 1);
	public static Color COLOR_RED = new Color(0.99607843f, 0, 0, 1);
	
	public static UIGameObject GETTEXTBLOCK(UIToolkit aToolkit,string aFontName,Color aColor,TextAnchor aAnchor,TextAlignment aJustification,int aSize){
		
		// For example FONT_SQUAREROM at FONT_SIZE16 gives "TextBlocks/sqrRoman@16", so a prefab
		// must exist for each font and size pair requested.
		string path = "TextBlocks/" + aFontName + "@" + aSize;
		GameObject o = (GameObject)Resources.Load(path);
		UIGameObject go = aToolkit.addGameObjectSprite(o, 0, 0, 0);
		// Settings go on the instance the toolkit returns, so the loaded prefab itself stays
		// unchanged.
		TextMesh t = go.client.GetComponent<TextMesh>();
		t.anchor = aAnchor;
		t.alignment = aJustification;
		t.renderer.material.color = aColor;
		
		return go;
	}
	
	// string font constants
	public const string FONT_SQUAREBLDCND = "sqrBldCnd";
	public const string FONT_SQUAREROM = "sqrRoman";
	
	// font size constants
	public const int FONT_SIZE10 = 10;
	public const int FONT_SIZE12 = 12;
	public const int FONT_SIZE14 = 14;
	public const int FONT_SIZE16 = 16;
	public const int FONT_SIZE20 = 20;
	public const int FONT_SIZE24 = 24;
	public const int FONT_SIZE32 = 32;
	public const int FONT_SIZE36 = 36;
	
	// text anchor constants
	public const TextAnchor ANCHOR_UPPERRIGHT = TextAnchor.UpperRight;
	public const TextAnchor ANCHOR_UPPERLEFT = TextAnchor.UpperLeft;
	public const TextAnchor ANCHOR_UPPERCENTER = TextAnchor.UpperCenter;
	public const TextAnchor ANCHOR_MIDDLELEFT = TextAnchor.MiddleLeft;
	public const TextAnchor ANCHOR_MIDDLECENTER = TextAnchor.MiddleCenter;
	public const TextAnchor ANCHOR_MIDDLERIGHT = TextAnchor.MiddleRight;
	
	// justification constants
	public const TextAlignment JUSTIFY_LEFT = TextAlignment.Left;
	public const TextAlignment JUSTIFY_CENTER = TextAlignment.Center;
	public const TextAlignment JUSTIFY_RIGHT = TextAlignment.Right;

}
