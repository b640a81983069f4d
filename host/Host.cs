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
	/// The scene objects that a level's code finds by name or that hold themselves, other than
	/// StandardUI, by the level's world; each is the placeholder Resources/Scenes/WORLD/NAME.prefab
	/// where there is one, else a blank object.
	/// </summary>
	public static readonly Dictionary<string, string[]> FOUNDBYNAME = new Dictionary<string, string[]>
	{
		{ "XArmInitWorld", new[] { "XArmMusic" } },
		{ "XArmResultsWorld", new[] { "DaCube" } },
		{ "XArmPlaySkillVideoWorld", new[] { "DaInstructions" } },
		{ "XArmGameplayWorld", new[] { "XArmGameplaySoundManager" } },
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
		if(FOUNDBYNAME.TryGetValue(worldType.Name, out names))
		{
			foreach(string name in names)
				SceneObject(ScenePrefab(worldType, name), worldType, name, typeof(GameObject));
		}
		
		GameObject level = new GameObject(aLevel);
		level.SetActive(false);
		world = (MonoBehaviour)level.AddComponent(worldType);
		FillSceneFields(world, worldType);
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
	/// Gives each unset public field of a scene script that names a scene object, an engine asset
	/// or one of the game's scripts what the scene would hold: the placeholder
	/// Resources/Scenes/WORLD/FIELD.prefab where there is one (a GameObject field, a prefab, gets
	/// the template; any other, a copy in the scene), else a blank placeholder of its type, and
	/// for a game's script an object holding it, its own fields filled the same way.
	/// </summary>
	static void FillSceneFields(MonoBehaviour aScript, Type aWorld)
	{
		foreach(FieldInfo field in aScript.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			if(field.GetValue(aScript) != null)
				continue;
			GameObject prefab = ScenePrefab(aWorld, field.Name);
			if(prefab != null && field.FieldType == typeof(GameObject))
				field.SetValue(aScript, prefab);
			else if(prefab != null || IsGameScript(field.FieldType))
				field.SetValue(aScript, SceneObject(prefab, aWorld, field.Name, field.FieldType));
			else if(field.FieldType.IsArray && IsEngineType(field.FieldType.GetElementType()))
			{
				Array items = Array.CreateInstance(field.FieldType.GetElementType(), 1);
				items.SetValue(Placeholder(field.FieldType.GetElementType(), field.Name), 0);
				field.SetValue(aScript, items);
			}
			else if(IsEngineType(field.FieldType))
				field.SetValue(aScript, Placeholder(field.FieldType, field.Name));
		}
	}
	
	static bool IsGameScript(Type aType)
	{
		return typeof(MonoBehaviour).IsAssignableFrom(aType) && !IsEngineType(aType);
	}
	
	/// <summary>
	/// The placeholder Resources/Scenes/WORLD/NAME.prefab of the world's scene, or null.
	/// </summary>
	static GameObject ScenePrefab(Type aWorld, string aName)
	{
		return (GameObject)Resources.Load("Scenes/" + aWorld.Name + "/" + aName);
	}
	
	/// <summary>
	/// The scene object of the name, as a value of the type: a copy of the placeholder prefab
	/// where there is one, else a blank object holding the script.
	/// </summary>
	static object SceneObject(GameObject aPrefab, Type aWorld, string aName, Type aType)
	{
		GameObject found = aPrefab != null ? (GameObject)UnityEngine.Object.Instantiate(aPrefab) : new GameObject(aName);
		found.name = aName;
		if(aPrefab == null && IsGameScript(aType))
		{
			found.SetActive(false);
			FillSceneFields((MonoBehaviour)found.AddComponent(aType), aWorld);
			found.SetActive(true);
		}
		if(aType == typeof(GameObject))
			return found;
		return aType == typeof(Transform) ? found.transform : (object)found.GetComponent(aType);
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
