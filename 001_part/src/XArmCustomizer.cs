/*
 * Swaps clothing textures on a character's body and shorts renderers by numeric item id. OnAwake
 * must run before any Set call, because it grabs the materials, saves each slot's starting texture
 * and fills the id-to-file-name tables. Each Set method records the id, then either loads the
 * named texture from Resources or, for an id not in its table, restores the saved original.
 * SetItem routes by category string and SetFromPlayersFighter by parsing the fighter's string ids.
 */
using System.Collections.Generic;
using UnityEngine;

public class XArmCustomizer : UpdateableBehaviour 
{
	/// <summary>
	/// Category keys accepted by SetItem; matching is exact and case-sensitive.
	/// </summary>
	public const string CATEGORY_SHIRT = "shirt";
	public const string CATEGORY_BOOTS = "boots";
	public const string CATEGORY_GLOVES = "gloves";
	public const string CATEGORY_SHORTS = "shorts";
	
	/// <summary>
	/// Slot indices into the body renderer's material array; index 0 is also where the shorts
	/// renderer's material is read.
	/// </summary>
	protected const int MATERIALNUMBER_TORSO = 0;
	protected const int MATERIALNUMBER_LEGS = 2;
	protected const int MATERIALNUMBER_FEET = 3;
	protected const int MATERIALNUMBER_HANDS = 1;
	protected const int MATERIALNUMBER_SHORTS = 0;

	public SkinnedMeshRenderer mBodyRenderer;
	public SkinnedMeshRenderer mShortsRenderer;
	protected Texture2D mTorso;
	protected Material mShortsMaterial;
	protected Material mLegsMaterial;
	protected Material mBootsMaterial;
	protected Material mShirtMaterial;
	protected Material mGlovesMaterial;
	
	/// <summary>
	/// Id-to-file-name tables built in OnAwake; an id missing from its table means the original
	/// texture is used.
	/// </summary>
	protected Dictionary<int, string> mShortsDictionary;
	protected Dictionary<int, string> mTattoosDictionary;
	protected Dictionary<int, string> mShirtsDictionary;
	protected Dictionary<int, string> mBootsDictionary;
	protected Dictionary<int, string> mGlovesDictionary;
	
	/// <summary>
	/// Starting textures captured in OnAwake so an unknown id can restore the default look.
	/// </summary>
	protected Texture2D mOriginalLegsTexture;
	protected Texture2D mOriginalTattooTexture;
	protected Texture2D mOriginalShirtTexture;
	protected Texture2D mOriginalGlovesTexture;
	protected Texture2D mOriginalBootsTexture;
	protected Texture2D mOriginalShortsTexture;
	
	// below is for character selection ui
	protected int mCurrentLegsId = -1;
	/// <summary>
	/// Stays -1 until the matching Set method runs, then holds the last id requested, even one with
	/// no table entry.
	/// </summary>
	protected int mCurrentShirtId = -1;
	protected int mCurrentGlovesId = -1;
	protected int mCurrentBootsId = -1;
	protected int mCurrentShortsId = -1;
	
	public int legsId { get { return mCurrentLegsId; } }
	public int shortsId { get { return mCurrentShortsId; } }
	public int shirtId { get { return mCurrentShirtId; } }
	public int glovesId { get { return mCurrentGlovesId; } }
	public int bootsId { get { return mCurrentBootsId; } }
	
	#region Manifold methods
	/// <summary>
	/// Both renderers must be assigned with enough material slots or the indexing throws;
	/// Renderer.materials returns this renderer's own material instances, so swaps do not reach
	/// other objects sharing the material.
	/// </summary>
	protected override void OnAwake ()
	{
		base.OnAwake ();
		mShortsMaterial = mShortsRenderer.materials[MATERIALNUMBER_TORSO];
		mLegsMaterial = mBodyRenderer.materials[MATERIALNUMBER_LEGS];
		mBootsMaterial = mBodyRenderer.materials[MATERIALNUMBER_FEET];
		mShirtMaterial = mBodyRenderer.materials[MATERIALNUMBER_TORSO];
		mGlovesMaterial = mBodyRenderer.materials[MATERIALNUMBER_HANDS];
		
		// save the original textures off
		mOriginalLegsTexture = (Texture2D) mLegsMaterial.GetTexture("_MainTex");
		// Shirt, gloves and boots keep their swappable texture in _ShirtTex, while legs and shorts
		// use _MainTex.
		mOriginalShirtTexture = (Texture2D) mShirtMaterial.GetTexture("_ShirtTex");
		mOriginalGlovesTexture = (Texture2D) mGlovesMaterial.GetTexture("_ShirtTex");
		mOriginalBootsTexture = (Texture2D) mBootsMaterial.GetTexture("_ShirtTex");
		mOriginalShortsTexture = (Texture2D) mShortsMaterial.GetTexture("_MainTex");
		
		// Create Dictionaries
		mShortsDictionary = new Dictionary<int, string>();
		// Dictionary.Add throws on a repeated key, so each id appears once per table; ids need not
		// be contiguous.
		mShortsDictionary.Add(10, "shorts1");
		mShortsDictionary.Add(11, "shorts2");
		mShortsDictionary.Add(12, "shorts3");
		mShortsDictionary.Add(41, "shorts4");
		mShortsDictionary.Add(40, "shorts5");
		mShortsDictionary.Add(38, "shorts6");
		mShortsDictionary.Add(39, "shorts7");
		
		mShirtsDictionary = new Dictionary<int, string>();
		mShirtsDictionary.Add(16, "shirt1");
		mShirtsDictionary.Add(17, "shirt2");
		mShirtsDictionary.Add(18, "shirt3");
		mShirtsDictionary.Add(25, "shirt4");
		mShirtsDictionary.Add(26, "shirt5");
		mShirtsDictionary.Add(33, "shirt6");
		mShirtsDictionary.Add(34, "shirt7");
		mShirtsDictionary.Add(35, "shirt8");
		
		//tattoos cross over with shirts number wise but not files
		mShirtsDictionary.Add(1, "tattoo1");
		mShirtsDictionary.Add(2, "tattoo2");
		mShirtsDictionary.Add(3, "tattoo3");
		mShirtsDictionary.Add(27, "tattoo4");
		mShirtsDictionary.Add(28, "tattoo5");
		
		mBootsDictionary = new Dictionary<int, string>();
		mBootsDictionary.Add(13, "boots1");
		mBootsDictionary.Add(14, "boots2");
		mBootsDictionary.Add(15, "boots3");
		mBootsDictionary.Add(29, "boots4");
		mBootsDictionary.Add(30, "boots5");
		mBootsDictionary.Add(36, "boots6");
		mBootsDictionary.Add(37, "boots7");
		
		mGlovesDictionary = new Dictionary<int, string>();
		mGlovesDictionary.Add(7, "gloves_1");
		mGlovesDictionary.Add(8, "gloves_2");
		mGlovesDictionary.Add(9, "gloves_3");
		mGlovesDictionary.Add(23, "gloves_4");
		mGlovesDictionary.Add(24, "gloves_5");
		mGlovesDictionary.Add(31, "gloves_6");
		mGlovesDictionary.Add(32, "gloves_7");
	}
	
	public override void DestroyObject ()
	{
		mShortsMaterial = null;
		mLegsMaterial = null;
		mBootsMaterial = null;
		mShirtMaterial = null;
		mGlovesMaterial = null;
		
		mOriginalLegsTexture = null;
		mOriginalShirtTexture = null;
		mOriginalShortsTexture = null;
		mOriginalTattooTexture = null;
		
		base.DestroyObject ();
	}
	
	#endregion
	
	#region Set Customized Items
	/// <summary>
	/// The id is stored before the lookup, so shortsId reports it even on fallback; e.g. 41 loads
	/// XArmPuppet/Shorts/shorts4, while 0 restores the saved original.
	/// </summary>
	public void SetShorts(int aShortNumber)
	{
		mCurrentShortsId = aShortNumber;
		if(mShortsDictionary.ContainsKey(aShortNumber))
		{
			mShortsMaterial.mainTexture = (Texture2D) Resources.Load("XArmPuppet/Shorts/" + mShortsDictionary[aShortNumber]);
		}
		else
		{
			mShortsMaterial.mainTexture = mOriginalShortsTexture;
		}
	}
	/// <summary>
	/// Same pattern through _ShirtTex: 29 loads XArmPuppet/Boots/boots4, and any id outside the
	/// table puts the original boots back.
	/// </summary>
	public void SetBoots(int aBootNumber)
	{
		mCurrentBootsId = aBootNumber;
		if(mBootsDictionary.ContainsKey(aBootNumber))
		{
			Texture2D newBoots = (Texture2D) Resources.Load("XArmPuppet/Boots/" + mBootsDictionary[aBootNumber]);
			mBootsMaterial.SetTexture("_ShirtTex", newBoots);
		}else{
			mBootsMaterial.SetTexture("_ShirtTex", mOriginalBootsTexture);
		}
	}
	/// <summary>
	/// Gloves file names use an underscore, so 23 loads XArmPuppet/Gloves/gloves_4.
	/// </summary>
	public void SetGloves(int aGlovesNumber)
	{
		mCurrentGlovesId = aGlovesNumber;
		if(mGlovesDictionary.ContainsKey(aGlovesNumber))
		{
			Texture2D newGloves = (Texture2D) Resources.Load("XArmPuppet/Gloves/" + mGlovesDictionary[aGlovesNumber]);
			mGlovesMaterial.SetTexture("_ShirtTex", newGloves);
		}else{
			mGlovesMaterial.SetTexture("_ShirtTex", mOriginalGlovesTexture);
		}
	}
	/// <summary>
	/// Looks up the shirts table, which also holds tattoo ids, and loads from the Shirts folder
	/// either way.
	/// </summary>
	public void SetShirt(int aShirtNumber)
	{
		mCurrentShirtId = aShirtNumber;
		if(mShirtsDictionary.ContainsKey(aShirtNumber))
		{
			Texture2D newShirt = (Texture2D) Resources.Load("XArmPuppet/Shirts/" + mShirtsDictionary[aShirtNumber]);
			mShirtMaterial.SetTexture("_ShirtTex", newShirt);
		}
		else
		{
			mShirtMaterial.SetTexture("_ShirtTex", mOriginalShirtTexture);
		}
	}
	/// <summary>
	/// Applies shirt, boots, gloves, then shorts; int.Parse throws on a null or non-numeric field,
	/// leaving any slots already set in place.
	/// </summary>
	public void SetFromPlayersFighter( XArmPlayersFighter aFighter )
	{
		SetShirt( int.Parse(aFighter.shirt));
		SetBoots( int.Parse(aFighter.boots));
		SetGloves( int.Parse(aFighter.gloves));
		SetShorts( int.Parse(aFighter.shorts));
	}
	
	/// <summary>
	/// An unrecognized category falls through the switch and changes nothing.
	/// </summary>
	public void SetItem( int aItemNumber, string aCategory)
	{
		switch(aCategory)
		{
			case CATEGORY_BOOTS: SetBoots(aItemNumber);	break;
			case CATEGORY_GLOVES: SetGloves(aItemNumber);	break;
			case CATEGORY_SHIRT: SetShirt(aItemNumber);	break;
			case CATEGORY_SHORTS: SetShorts(aItemNumber);	break;
		}
	}
	
	
	public void SetTattoo(int aTattooNumber)
	{
	}
	#endregion
		
}
