using UnityEngine;
[System.Serializable]
public class UnlockLevels : MonoBehaviour {
	public MenuWindow levelWindow;
	private int levelsUnlocked;
	
	
	public void Update () {
		if(Input.GetKey("p"))
		 PlayerPrefs.DeleteAll();
			
	}
		public void Start () {
		if(!levelWindow)
		levelWindow=(MenuWindow)GetComponent(typeof(MenuWindow));
		InGameWorldVariable levelsVariable = WorldVariableTracker.GetWorldVariable("levelsUnlocked");
		
		
		levelsUnlocked=levelsVariable.CurrentIntValue;
		
		if(levelWindow && levelsUnlocked<5)
		{
			// Unlocks elements 0 through levelsUnlocked inclusive, at most five; skipped entirely
			// from five upward.
			for(int k=0;k<=levelsUnlocked;k++)
			{
				levelWindow.Elements[k].Locked(false);
			}
		}
	}
}
