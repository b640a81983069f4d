// The start: does Unity's part and no more. It loads the level XArmInitWorld, then each level the
// game loads, from the table of the build's levels; each level gets only what its code looks up in
// its scene, and the frames run at the game's target frame rate.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public static class Host
{
	/// <summary>
	/// The build's levels, each with the world component it holds.
	/// </summary>
	public static readonly Dictionary<string, Type> LEVELS = new Dictionary<string, Type>
	{
		{ "XArmInitWorld", typeof(XArmInitWorld) },
		{ "XArmIntroWorld_android", typeof(XArmIntroWorld_android) },
		{ "XArmLoginUDIDWorld", typeof(XArmLoginUDIDWorld) },
		{ "XArmLoadNextWorld", typeof(XArmLoadNextWorld) },
		{ "XArmPurchaseFighterWorld", typeof(XArmPurchaseFighterWorld) },
		{ "XArmNameFighterWorld", typeof(XArmNameFighterWorld) },
		{ "XArmTitleWorld", typeof(XArmTitleWorld) },
		{ "XArmSettingsWorld", typeof(XArmSettingsWorld) },
		{ "XArmCreditsWorld", typeof(XArmCreditsWorld) },
		{ "XArmStoreWorld", typeof(XArmStoreWorld) },
		{ "XArmPlaySkillVideoWorld", typeof(XArmPlaySkillVideoWorld) },
		{ "XArmPlayStatVideoWorld", typeof(XArmPlayStatVideoWorld) },
		{ "XArmChooseOpponentWorld", typeof(XArmChooseOpponentWorld) },
		{ "XArmInstructionsWorld", typeof(XArmInstructionsWorld) },
		{ "XArmGameplayWorld_Diner", typeof(XArmGameplayWorld) },
		{ "XArmGameplayWorld_Factory", typeof(XArmGameplayWorld) },
		{ "XArmGameplayWorld_Bar", typeof(XArmGameplayWorld) },
		{ "XArmGameplayWorld_Rooftop", typeof(XArmGameplayWorld) },
		{ "XArmGameplayWorld_Tutorial", typeof(XArmGameplayWorld) },
		{ "XArmResultsWorld", typeof(XArmResultsWorld) },
	};
	
	/// <summary>
	/// The scene objects a level's code finds by name, other than StandardUI; the one named DaCube
	/// holds the script of its name.
	/// </summary>
	public static readonly Dictionary<string, string[]> FOUNDBYNAME = new Dictionary<string, string[]>
	{
		{ "XArmResultsWorld", new[] { "DaCube" } },
		{ "XArmPlaySkillVideoWorld", new[] { "DaInstructions" } },
	};
	
	public static MonoBehaviour world;
	
	/// <summary>
	/// Hooks the level loading into the engine and loads the first level.
	/// </summary>
	public static void Start()
	{
		Application.levelLoader = LoadLevel;
		LoadLevel("XArmInitWorld");
	}
	
	public static void LoadLevel(string aLevel)
	{
		Type worldType;
		if(!LEVELS.TryGetValue(aLevel, out worldType))
		{
			Debug.Log("Level " + aLevel + " is not in this build");
			return;
		}
		Debug.Log("Loading level " + aLevel);
		
		if(typeof(XArmGuiWorld).IsAssignableFrom(worldType))
			BuildStandardUI();
		
		string[] names;
		if(FOUNDBYNAME.TryGetValue(aLevel, out names))
		{
			foreach(string name in names)
			{
				GameObject found = new GameObject(name);
				if(name == "DaCube")
					found.AddComponent<DaCube>();
			}
		}
		
		// The first level's music object: its AudioSource and the three tracks that the
		// XArmMusic.TRACK_ indices name (it keeps itself across levels).
		if(aLevel == "XArmInitWorld")
		{
			GameObject music = new GameObject("XArmMusic");
			music.AddComponent<AudioSource>();
			music.AddComponent<XArmMusic>().tracks = new[] { new AudioClip(), new AudioClip(), new AudioClip() };
		}
		
		GameObject level = new GameObject(aLevel);
		level.SetActive(false);
		world = (MonoBehaviour)level.AddComponent(worldType);
		FillSceneFields(world);
		level.SetActive(true);
	}
	
	/// <summary>
	/// The "StandardUI" object with its two blank toolkits.
	/// </summary>
	static void BuildStandardUI()
	{
		GameObject ui = new GameObject("StandardUI");
		ui.AddComponent<UI>();
		for(int i = 0; i < 2; i++)
		{
			GameObject toolkit = new GameObject("UIToolkit" + i);
			toolkit.transform.parent = ui.transform;
			toolkit.AddComponent<UIToolkit>();
		}
	}
	
	/// <summary>
	/// Gives each unset public field of the world that names a scene object or an engine asset a
	/// blank placeholder of its type; fields typed with the game's own scripts stay unset.
	/// </summary>
	static void FillSceneFields(MonoBehaviour aWorld)
	{
		foreach(FieldInfo field in aWorld.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			if(field.GetValue(aWorld) != null)
				continue;
			if(field.FieldType.IsArray && IsEngineType(field.FieldType.GetElementType()))
			{
				Array items = Array.CreateInstance(field.FieldType.GetElementType(), 1);
				items.SetValue(Placeholder(field.FieldType.GetElementType(), field.Name), 0);
				field.SetValue(aWorld, items);
			}
			else if(IsEngineType(field.FieldType))
				field.SetValue(aWorld, Placeholder(field.FieldType, field.Name));
		}
	}
	
	static bool IsEngineType(Type aType)
	{
		return typeof(UnityEngine.Object).IsAssignableFrom(aType) && aType.Assembly == typeof(UnityEngine.Object).Assembly;
	}
	
	static object Placeholder(Type aType, string aName)
	{
		if(aType == typeof(GameObject))
			return new GameObject(aName);
		if(aType == typeof(Transform))
			return new GameObject(aName).transform;
		if(typeof(Component).IsAssignableFrom(aType))
			return new GameObject(aName).AddComponent(aType);
		UnityEngine.Object asset = (UnityEngine.Object)Activator.CreateInstance(aType);
		asset.name = aName;
		return asset;
	}
}
