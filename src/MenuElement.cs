/*
 * Defines the enums for menu animation, action and alignment options, plus a serializable element
 * record with a caption, a tint and a lock flag that other scripts change.
 */
using UnityEngine;
[System.Serializable]
public enum StartAnimation { none, move_from_right, move_from_left, move_from_top, move_from_bottom }
[System.Serializable]
public enum Action { none, close, close_GoToNextWindow, close_GoToPreviousWindow, GoToNextWindow, GoToPreviousWindow, GoToWindow, close_GoToWindow, close_MenuManager }
[System.Serializable]
public enum Aligments
{ none, center_center, center_up, center_down, left_center, left_up, left_down, right_center, right_up, right_down, center_x, center_y, left, right, up, down }

[System.Serializable]
public class MenuElement {
	public string caption;
	public Color color = Color.white;
	public bool locked;

	/// <summary>
	/// Has the same effect as assigning locked directly. UnlockLevels uses it to unlock level
	/// entries.
	/// </summary>
	public void Locked(bool state){
		locked = state;
	}
}
