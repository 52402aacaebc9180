using UnityEngine;

/// <summary>
/// Lazily resolves one T per scene set; a hidden fallback object is created when none exists.
/// </summary>
public class UGUI_SingeltonBase<T> : MonoBehaviour where T: UnityEngine.Component
{
	private static T _instance;

	public UGUI_SingeltonBase()
	{
	
	}
	
	public static T Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = FindObjectOfType(typeof(T)) as T;
				if ( _instance == null )
				{
					GameObject obj = new GameObject();
					// HideAndDontSave keeps the fallback out of the hierarchy and scene saves.
					obj.hideFlags =  HideFlags.HideAndDontSave;
					_instance = obj.AddComponent(typeof(T)) as T;
				}
			}
			
			return _instance;
		}
	}
	
	public virtual void Awake()
	{
		DontDestroyOnLoad(gameObject);
		
		// The first instance to wake, or the one Instance already found, survives across scene
		// loads; any later copy destroys its own GameObject.
		if(_instance == null || _instance == this)
		{
			_instance = this as T;
		}
		else
		{
			Destroy(gameObject);
		}
	}
}
