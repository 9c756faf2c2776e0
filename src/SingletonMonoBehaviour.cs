using UnityEngine;

/// <summary>
/// シーンに一つだけ置くMonoBehaviourの基底クラス
/// </summary>
public class SingletonMonoBehaviour<T> : MonoBehaviour where T : MonoBehaviour
{
	static T instance;

	/// <summary>
	/// The live instance, found the first time it is asked for.
	/// </summary>
	public static T Instance
	{
		get
		{
			if (instance == null)
			{
				instance = FindObjectOfType<T>();
			}
			return instance;
		}
	}

	public static bool ExistsInstance
	{
		get { return Instance != null; }
	}

	/// <summary>
	/// Destroys this and returns true when another instance already exists.
	/// </summary>
	protected bool CheckInstance()
	{
		if (Instance == this)
		{
			return false;
		}
		Destroy(this);
		return true;
	}

	public virtual void OnDestroy()
	{
		if (ReferenceEquals(instance, this))
		{
			instance = null;
		}
	}
}
