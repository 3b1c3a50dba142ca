/*
 * Bundles the race HUD's canvases, control widgets, timer text and progress fills. The city scene
 * builds them and hands them to GameplayUIManager, and Program reads the timer and both fills.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class UI_Elements
{
	public CanvasFader gameplayCanvas;
	public CanvasFader countDownCanvas;
	public CanvasFader pauseCanvas;
	public CanvasFader gameOverCanvas;
	public CanvasFader wonCanvas;
	public CanvasFader lastLevel;
	public CanvasFader garageCanvas;
	/// <summary>
	/// The touch steering buttons.
	/// </summary>
	public GameObject steerControl;
	public ControlButton controlButton;
	public Text timerText;
	public Image distanceFill;
	public Image thiefLifeFill;
}
