/*
 * Keeps a loadout upgrade menu in step with the player's credits. The cost is recomputed as 100
 * times the current rank and written back into the cost world variable. When credits are below the
 * cost, the upgrade button is locked and its label turns red; otherwise it is unlocked and turns
 * yellow. Update repeats this every frame and marks the selection label when the global loadout
 * equals loadCurrent.
 */
using UnityEngine;
[System.Serializable]
public class UnlockUpgrade : MonoBehaviour 
{
	public MenuWindow levelWindow;
	/// <summary>
	/// These are indices into levelWindow.Elements, so each must be within that list's range.
	/// </summary>
	public int elementButton;
	public int elementLabel;
	public int elementLabelSelect;
	/// <summary>
	/// These hold the names of world variables, which Start looks up.
	/// </summary>
	public string loadoutUpCost;
	public string loadoutRank;
	public int loadCurrent;
	private InGameWorldVariable loadout;
	private InGameWorldVariable loadoutRankGlobal;
	private InGameWorldVariable loadUpCostGlobal;
	private InGameWorldVariable credits;
	public void Start () {
		if(!levelWindow)
		levelWindow=(MenuWindow)GetComponent(typeof(MenuWindow));
		loadoutRankGlobal = WorldVariableTracker.GetWorldVariable(loadoutRank);
		loadUpCostGlobal = WorldVariableTracker.GetWorldVariable(loadoutUpCost);
		loadout=WorldVariableTracker.GetWorldVariable("loadout");
		credits=WorldVariableTracker.GetWorldVariable("Credits");
		
		
		  // Example: rank 3 gives a cost of 300, so with 250 credits the button locks and the
		  // label turns red.
		  loadUpCostGlobal.CurrentIntValue=100*loadoutRankGlobal.CurrentIntValue;
		 if(credits.CurrentIntValue<loadUpCostGlobal.CurrentIntValue)
		 {
			levelWindow.Elements[elementButton].locked=true;
			levelWindow.Elements[elementLabel].color=Color.red;
		 }
		 else
		 {
		 	levelWindow.Elements[elementButton].locked=false;
			levelWindow.Elements[elementLabel].color=Color.yellow; 
		 }
	}
	
	
	
	public void Update () 
	{
	
	
		
		// Shows "Selected" in yellow for the loadout currently chosen and "Select" in white for
		// the others.
		if(loadout.CurrentIntValue==loadCurrent)
		{
			levelWindow.Elements[elementLabelSelect].caption="Selected";
			levelWindow.Elements[elementLabelSelect].color=Color.yellow;
		}
		else
		{
			levelWindow.Elements[elementLabelSelect].caption="  Select";
			levelWindow.Elements[elementLabelSelect].color=Color.white;
		}
		
		
		if(levelWindow)
		{
			loadUpCostGlobal.CurrentIntValue=100*loadoutRankGlobal.CurrentIntValue;
		
			if(credits.CurrentIntValue<loadUpCostGlobal.CurrentIntValue)
			{
				levelWindow.Elements[elementButton].locked=true;
				levelWindow.Elements[elementLabel].color=Color.red;
			}
			else
			{
			      levelWindow.Elements[elementButton].locked=false;
			      levelWindow.Elements[elementLabel].color=Color.yellow; 
		       }
		}
	}
	
	
	
}
