/*
 * Shared static data for the visuals: the world-space corners of the camera view and two color
 * lists, with helpers that draw a random color from either list.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
public static class InfoHolder 
{
	public static Vector3 downLeft;
	public static Vector3 downRight;
	public static Vector3 upRight;
	public static Vector3 upLeft;
	public static float maxV = 5;

	static float distance = 30;

	public static IList<Color> ColorList = new List<Color>()
		{
			Color.black, Color.blue, Color.clear, Color.cyan, Color.grey, Color.green, Color.magenta,
			Color.red, Color.white, Color.yellow
		};
	/// <summary>
	/// These fields must stay above SplashColors. Static initializers run in text order, so moving
	/// them below would fill the list with default zero colors.
	/// </summary>
	static Color purp = generateColorFromRGB(125, 25, 150);
	static Color blu = generateColorFromRGB(75, 100, 256);
	static Color teel = generateColorFromRGB(85, 175, 125);
	static Color grn = generateColorFromRGB(85, 175, 45);
	static Color orng = generateColorFromRGB(256, 150, 50);
	static Color red = generateColorFromRGB(190, 45, 45);
	public static IList<Color> SplashColors = new List<Color>()
	{
		purp,
		blu,
		teel,
		grn,
		orng,
		red
	};
	public static void GetBounds(Camera camera)
	{
		// Viewport corners at depth 30 give the world corners of a plane 30 units in front of the
		// camera.
		downLeft = camera.ViewportToWorldPoint(new Vector3(0, 0, distance));
		downRight = camera.ViewportToWorldPoint(new Vector3(1, 0, distance));
		upRight = camera.ViewportToWorldPoint(new Vector3(1, 1, distance));
		upLeft = camera.ViewportToWorldPoint(new Vector3(0, 1, distance));
	}

	public static Color GetColor()
	{
		int randColor = Random.Range(0, ColorList.Count);
		Color color = ColorList[randColor];
		color = new Color(color.r, color.g, color.b, .01f);

		return color;
	}
	public static Color GetSplashColor()
	{
		int randColor = Random.Range(0, SplashColors.Count);
		return SplashColors[randColor];
	}
	private static Color generateColorFromRGB(float red, float green, float blue)
	{
		// Dividing by 256 makes 256 exactly 1 and 255 just under it; alpha is fixed at 0.01, as in
		// GetColor.
		return new Color(red/256, green/256, blue/256, .01f);
	}
}
