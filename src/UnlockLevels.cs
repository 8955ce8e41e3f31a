/*
 * At start, reads the levelsUnlocked world variable and unlocks the matching level entries of a
 * menu window. In debug builds, holding P deletes all PlayerPrefs.
 */
using UnityEngine;
[System.Serializable]
public class UnlockLevels : MonoBehaviour {
	public MenuWindow levelWindow;
	private int levelsUnlocked;
	
	
	public void Update () {
		if(Debug.isDebugBuild && Input.GetKey("p"))
		 PlayerPrefs.DeleteAll();
			
	}
		public void Start () {
		if(!levelWindow)
		levelWindow=(MenuWindow)GetComponent(typeof(MenuWindow));
		InGameWorldVariable levelsVariable = WorldVariableTracker.GetWorldVariable("levelsUnlocked");
		
		
		levelsUnlocked=levelsVariable.CurrentIntValue;
		
		if(levelWindow)
		{
			// Unlocks elements 0 through levelsUnlocked inclusive, at most five; from five upward
			// all five.
			for(int k=0;k<=levelsUnlocked && k<5;k++)
			{
				levelWindow.Elements[k].Locked(false);
			}
		}
	}
}
