using System.Collections.Generic;
using UnityEngine;

// The touches of this frame, as a list (used by game.DoTouchScreenClick).
public static class InputHelper
{
	/// <summary>
	/// A new list on each call, empty when the screen has no touches.
	/// </summary>
	public static List<Touch> GetTouches()
	{
		List<Touch> touches = new List<Touch>();

		for (int i = 0; i < Input.touchCount; i++)
		{
			touches.Add(Input.GetTouch(i));
		}

		return touches;
	}
}
