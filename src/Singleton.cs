using UnityEngine;

/// <summary>
/// One instance of T, set in Awake and kept across scene loads. Reached while inactive, so it is
/// never looked up lazily.
/// </summary>
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
	public static T Instance;

	#region MonoBehaviour

	protected void Awake()
	{
		Instance = this as T;
		DontDestroyOnLoad(gameObject);
	}

	#endregion
}
