// Stand-in for the Android Native plugin's singleton base: the object is made on first use and
// kept across scene loads.
using UnityEngine;

public class SA_Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
	private static T _instance;

	public static T instance
	{
		get
		{
			if (_instance == null)
			{
				var gameObject = new GameObject(typeof(T).Name);
				DontDestroyOnLoad(gameObject);
				_instance = gameObject.AddComponent<T>();
			}
			return _instance;
		}
	}
}
