using System.Collections;
using UnityEngine;

/// <summary>
/// Starts the race on the chosen bike after a countdown, and ends it once.
/// </summary>
public class RaceManager : MonoBehaviour
{
	public static RaceManager Instance;

	/// <summary>
	/// One per GameData.PlayerCarIndex; only the chosen one is activated.
	/// </summary>
	[SerializeField]
	private GameObject[] _playerBikes;
	[SerializeField]
	private float _thiefBasePower;
	[SerializeField]
	private float _thiefPowerPerLevel;

	/// <summary>
	/// Static, so the next race can tell a restart of the same level.
	/// </summary>
	private static int _lastLevelIndex;
	private bool _ended;

	#region MonoBehaviour

	private void Awake()
	{
		Instance = this;
	}

	private void Start()
	{
		for (var i = 0; i < _playerBikes.Length; i++)
		{
			_playerBikes[i].SetActive(i == GameData.PlayerCarIndex);
		}

		var level = Singleton<GameManager>.Instance.currentLevelIndex;
		AiBike.Instance.SetSpeed(_thiefBasePower + _thiefPowerPerLevel * level);
		if (level == _lastLevelIndex)
		{
			GameTools.AnalyticsLevels[level].SetRestartCount();
		}
		_lastLevelIndex = level;

		// The loading coroutine has ended by now, so hiding the overlay cannot cut it short.
		Singleton<LoadingScript>.Instance.DontHideAutomat = false;
		Singleton<LoadingScript>.Instance.gameObject.SetActive(false);

		GameplayUIManager.Instance.UiState = GameplayUIState.CountDown;
		StartCoroutine(CountDown());
	}

	#endregion

	#region Methods

	/// <summary>
	/// Only the first call counts: the callers keep calling while their condition holds.
	/// </summary>
	public void EndRace(bool won, bool hitCivilian, bool timeOut)
	{
		if (_ended) return;
		_ended = true;
		GameTools.Log(won ? "Race won" : hitCivilian ? "Race lost: a civilian was hit" : timeOut ? "Race lost: time is up" : "Race lost: the thief got away");

		if (won)
		{
			AiBike.Instance.Crash();
			GameplayUIManager.Instance.UiState = GameplayUIState.Won;
		}
		else
		{
			GameTools.AnalyticsLevels[Singleton<GameManager>.Instance.currentLevelIndex].SetGameOverCount();
			GameplayUIManager.Instance.UiState = GameplayUIState.GameOver;
		}
	}

	private IEnumerator CountDown()
	{
		for (var time = 0f; time < 3f; time += Time.deltaTime)
		{
			yield return null;
		}
		GameplayUIManager.Instance.UiState = GameplayUIState.Gameplay;
	}

	#endregion
}
