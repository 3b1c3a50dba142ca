/*
 * Loading screen. Each time it is active, it waits three seconds of scaled time, then loads the
 * scene named by the static LevelName asynchronously. Afterwards it stays active only if
 * DontHideAutomat is set.
 */
using UnityEngine;
using System.Collections;

public class LoadingScript : Singleton<LoadingScript>
{
    public static string LevelName = "Garage";
	
	public bool DontHideAutomat;
	private float _timer;
	private bool _loading;

	private void Start()
	{	
		GameTools.LoadAnalyticsLevels();
	}

	private void Update()
	{
		// Stops a second load from starting while the coroutine is running.
		if (_loading) return;
		_timer += Time.deltaTime;
		if (_timer > 3f)
		{
			_loading = true;
			StartCoroutine(LoadLevel());
		}
	}

	private IEnumerator LoadLevel()
	{
		GameTools.Log("Loading Level: " + LevelName);
		AsyncOperation loading = Application.LoadLevelAsync(LevelName);
		yield return loading;
	   
		_timer = 0;
		_loading = false;
		gameObject.SetActive(DontHideAutomat);
	}

    private void OnEnable()
    {
        // Update measures the wait in scaled time, so a timeScale left at 0 would stall the
        // three-second wait.
        Time.timeScale = 1;
    }
}
