/*
 * Holds the garage's four menu canvases, which Scenes hands to MenuButtons.
 */
using System;

[Serializable]
public class MenuScreens
{
	public CanvasFader _mainMenu;
	public CanvasFader _levels;
	public CanvasFader _controls;
	public CanvasFader _cars;
}
