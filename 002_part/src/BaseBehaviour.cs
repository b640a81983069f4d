using UnityEngine;

/// <summary>
/// Extends MonoBehaviour and adds IDestroyable - can be destroyed by destroy Object.
/// </summary>
public class BaseBehaviour : MonoBehaviour, IDestroyable
{
	void Start()
	{
		OnStart();
	}
	
	void Awake()
	{
		OnAwake();
	}
	
	/// <summary>
	/// Disabling the component also runs DestroyObject, so subclasses must cope with teardown on
	/// every disable.
	/// </summary>
	void OnDisable()
	{
		DestroyObject();
	}
	
	public virtual void Constructor(System.Object aObject)
	{
		
	}
		
	protected virtual void OnAwake()
	{
		
	}
	
	protected virtual void OnStart()
	{
		
	}
	
    public virtual void DestroyObject()
    {
    }
}
