using UnityEngine;
/*
	A menu window: shows its elements while enabled, so opening and closing it is its "enabled".
*/
public class MenuWindow : MonoBehaviour {
	public MenuElement[] Elements;

	public void OnGUI () {
		for(int i = 0; i < Elements.Length; i++){
			GUI.color = Elements[i].color;
			GUI.enabled = !Elements[i].locked;//locked elements are greyed
			GUI.Label(new Rect(10, 100+i*25, 200, 25), Elements[i].caption);
		}
		// Reset so that GUI drawn after this window is not tinted or greyed by its last element.
		GUI.color = Color.white;
		GUI.enabled = true;
	}
}
