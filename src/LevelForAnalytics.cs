/*
 * Counts per level how often the player lost or restarted, saving each count to PlayerPrefs and
 * sending it to the log and Google Analytics as a screen name.
 */
using UnityEngine;

public struct LevelForAnalytics {

	public int Number;
	private int _loseCount;
	private int _restartCount;
	private string _loseCountSaveName, _restartCountSaveName;

	public LevelForAnalytics(int number) {
		_loseCount = 0;
		_restartCount = 0;
		Number = number;
		// Each key is the level number plus a fixed suffix, giving every level its own pair of
		// keys.
		_loseCountSaveName = number + "kel;&s";
		_restartCountSaveName = number + "gh65%$";
	}

	/// <summary>
	/// Without Load first, counting starts at zero and overwrites the saved value.
	/// </summary>
	public void Load() {
		_loseCount = PlayerPrefs.GetInt(_loseCountSaveName, 0);
		_restartCount = PlayerPrefs.GetInt(_restartCountSaveName, 0);
	}

	public void SetGameOverCount() {
		_loseCount++;
		PlayerPrefs.SetInt(_loseCountSaveName, _loseCount);
		GameTools.Log("Level " + Number + ", Lost " + _loseCount + " Times");
		GoogleAnalytics.Instance.LogScreen("Level " + Number + ", Lost " + _loseCount + " Times");
	}

	public void SetRestartCount() {
		_restartCount++;
		PlayerPrefs.SetInt(_restartCountSaveName, _restartCount);
		GameTools.Log("Level " + Number + ", Restarted " + _restartCount + " Times");
		GoogleAnalytics.Instance.LogScreen("Level " + Number + ", Restarted " + _restartCount + " Times");
	}
}
