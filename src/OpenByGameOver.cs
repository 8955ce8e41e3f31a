/*
 * Opens the game-over menu when the game ends and records end-of-run progress in shared world
 * variables. On each physics step it looks for a particle effect tagged Respawn. Once
 * LevelSettings.IsGameOver is set and that effect has finished, it enables the menu, hides the
 * object tagged Finish and flips Time.timeScale. On the first such pass while the world variable
 * hasChanged is 0, it folds this run's Score and techScore into best, total and experience values.
 * It also unlocks the next level when earned and recomputes rank, base damage, base health and the
 * tech still needed for the next rank.
 */
using UnityEngine;
/*
    Example for opening MenuWindow when LevelSettings.IsGameOver = true
You can use this for opening up game menu window after some animation effect.
*/
using System;

[Serializable]
public class OpenByGameOver: MonoBehaviour { 
	/// <summary>
	/// Menu to enable at game over. When left empty, this object's own MenuWindow is used instead,
	/// both for opening and for the lock and colour changes below.
	/// </summary>
	public MenuWindow MenuObject;
	/// <summary>
	/// Level number the run can unlock; levelsUnlocked is raised to nextLevel-1, so a value of 3
	/// stores 2.
	/// </summary>
	public int nextLevel;
	/// <summary>
	/// Name of the world variable that keeps the best Score; mostTech likewise names the one that
	/// keeps the best techScore.
	/// </summary>
	public string mostKills;
	public string mostTech;
	
	private GameObject despawnAnim;
	private ParticleSystem despawn;//just example there it can be some explose animation how enemy dissolving, or animation of real blood
	
	private GameObject background;

	public void Start () {
	}
	//if survival game over we open up game over menu
	void  FixedUpdate (){  
		// The lookup repeats every physics step. When no tagged object exists, despawn keeps
		// whatever it last held.
		if (GameObject.FindWithTag("Respawn") != null)//have to do this, because respawn object is missing somethimes
	    {
		  	despawnAnim = GameObject.FindWithTag("Respawn");
		   	// The as cast yields null when the object has no ParticleSystem, which the check below
		   	// treats as no effect.
		   	despawn = despawnAnim.GetComponent(typeof(ParticleSystem)) as ParticleSystem;
	    }
		
		// The menu waits until the despawn particles are no longer alive, so the effect plays out
		// before the menu opens; with no despawn effect ever found it opens at once.
		if(LevelSettings.IsGameOver && (!despawn || !despawn.IsAlive())){
			if(MenuObject)//if MenuObject var was assigned in unity editor - use this
			MenuObject.enabled = true;
			else{//if not - try to get MenuWindow component from current GameObject
				// Without an assigned menu, the local MenuWindow is toggled rather than set, so
				// repeated passes here alternate it between shown and hidden.
				MenuWindow options = this.gameObject.GetComponent(typeof(MenuWindow)) as MenuWindow;
				if(options)
					options.enabled = ! options.enabled;				
				else Debug.Log("Sorry but there no MenuWindow script attached to current object and no assigned to ",MenuObject);
			}
		  	if(GameObject.FindWithTag("Finish") != null )
		  	{
			 	background = GameObject.FindWithTag("Finish");
		    	background.SetActive(false);
		   	}   
					
  		    // Flips between paused and running instead of only pausing, so the result depends on
  		    // the time scale before this line.
  		    if(Time.timeScale == 0)//this stops game time
			{
				Time.timeScale= 1;
			}
			else{
				Time.timeScale= 0;
			}

			// Acts as a once-only guard. The progress update below runs while it is 0 and sets it
			// to 1 at the end, so later passes leave the stats alone until it is set back to 0.
			InGameWorldVariable hasChanged = WorldVariableTracker.GetWorldVariable("hasChanged");
			if(hasChanged.CurrentIntValue == 0){
				//Most kills
				InGameWorldVariable mostkills = WorldVariableTracker.GetWorldVariable(mostKills);
				InGameWorldVariable score = WorldVariableTracker.GetWorldVariable("Score");
				if(score.CurrentIntValue > mostkills.CurrentIntValue) mostkills.CurrentIntValue = score.CurrentIntValue;

				InGameWorldVariable levelsUnlocked = WorldVariableTracker.GetWorldVariable("levelsUnlocked");
				// Picks the same menu that was opened above; when neither exists it is null and
				// the lock and colour changes are skipped.
				MenuWindow window = MenuObject ? MenuObject : this.gameObject.GetComponent(typeof(MenuWindow)) as MenuWindow;
				InGameWorldVariable currentScore = WorldVariableTracker.GetWorldVariable("techScore");
				//Most tech
				InGameWorldVariable mosttech = WorldVariableTracker.GetWorldVariable(mostTech); 
				InGameWorldVariable techForNext = WorldVariableTracker.GetWorldVariable("techForNext");
				//Total kills
				InGameWorldVariable total = WorldVariableTracker.GetWorldVariable("Total Kills"); 
				// Adds this run's Score to the running total; Total Kills 40 with Score 7 becomes
				// 47.
				total.CurrentIntValue += score.CurrentIntValue;
				//Exp
				InGameWorldVariable exp = WorldVariableTracker.GetWorldVariable("Exp");
				// Each point of techScore is worth 10 experience, so a techScore of 12 adds 120
				// Exp.
				exp.CurrentIntValue += currentScore.CurrentIntValue * 10;  
				//Level calc
				if(currentScore.CurrentIntValue > mosttech.CurrentIntValue) mosttech.CurrentIntValue = currentScore.CurrentIntValue;

				// Unlocks when this run reached techForNext, or when the level was unlocked
				// before; with nextLevel 3 the second test is levelsUnlocked greater than 1.
				// levelsUnlocked is only raised here, never lowered.
				if(currentScore.CurrentIntValue >= techForNext.CurrentIntValue || levelsUnlocked.CurrentIntValue > nextLevel-2){
					if(levelsUnlocked.CurrentIntValue < nextLevel-1) levelsUnlocked.CurrentIntValue = nextLevel-1;
					// This uses the menu opened above, MenuObject or this object's MenuWindow, and needs
					// at least six Elements; index 4 is the lock and index 5 is the colour.
					if(window) window.Elements[4].locked = false;
					if(window) window.Elements[5].color = Color.white;
				} else {
					if(window) window.Elements[4].locked = true;
					if(window) window.Elements[5].color = Color.red;
				}

				InGameWorldVariable rank = WorldVariableTracker.GetWorldVariable("Rank");
				InGameWorldVariable baseHP = WorldVariableTracker.GetWorldVariable("baseHP");
				InGameWorldVariable baseDMG = WorldVariableTracker.GetWorldVariable("baseDMG");
				InGameWorldVariable nextRank = WorldVariableTracker.GetWorldVariable("techReq");

				// The bands are half-open ranges, so exactly one block matches any Exp from 0 to
				// 21999. Below 0 or from 22000 up, none matches and the four values keep their
				// earlier contents. techReq is the band's upper bound over 10 minus Exp/10 in
				// integer division, which is the techScore still needed, since each tech point
				// gives 10 Exp.
				if( exp.CurrentIntValue >= 0 && exp.CurrentIntValue < 200 ){
					rank.CurrentIntValue = 1;
					baseDMG.CurrentIntValue = 10;
					baseHP.CurrentIntValue = 20;
					nextRank.CurrentIntValue = 20 - (exp.CurrentIntValue/10);
				}

				if( exp.CurrentIntValue >= 200 && exp.CurrentIntValue < 600 ){
					rank.CurrentIntValue = 2;
					baseDMG.CurrentIntValue = 15;
					baseHP.CurrentIntValue = 25;
					// Exp 450 lands here: rank 2, damage 15, health 25 and techReq 60 - 45 = 15.
					nextRank.CurrentIntValue = 60 - (exp.CurrentIntValue/10);
				}

				if( exp.CurrentIntValue >= 600 && exp.CurrentIntValue < 1200 ){
					rank.CurrentIntValue = 3;
					baseDMG.CurrentIntValue = 20;
					baseHP.CurrentIntValue = 30;
					nextRank.CurrentIntValue = 120 - (exp.CurrentIntValue/10);
				}

				if( exp.CurrentIntValue >= 1200 && exp.CurrentIntValue < 1800 ){
					rank.CurrentIntValue = 4;
					baseDMG.CurrentIntValue = 25;
					baseHP.CurrentIntValue = 35;
					nextRank.CurrentIntValue = 180 - (exp.CurrentIntValue/10);
				}

				if( exp.CurrentIntValue >= 1800 && exp.CurrentIntValue < 2600 ){
					rank.CurrentIntValue = 5;
					baseDMG.CurrentIntValue = 30;
					baseHP.CurrentIntValue = 40;
					nextRank.CurrentIntValue = 260 - (exp.CurrentIntValue/10);
				}

				if( exp.CurrentIntValue >= 2600 && exp.CurrentIntValue < 3400 ){
					rank.CurrentIntValue = 6;
					baseDMG.CurrentIntValue = 35;
					baseHP.CurrentIntValue = 45;
					nextRank.CurrentIntValue = 340 - (exp.CurrentIntValue/10);
				}

				if( exp.CurrentIntValue >= 3400 && exp.CurrentIntValue < 4200 ){
					rank.CurrentIntValue = 7;
					baseDMG.CurrentIntValue = 40;
					baseHP.CurrentIntValue = 50;
					nextRank.CurrentIntValue = 420 - (exp.CurrentIntValue/10);
				}

				if( exp.CurrentIntValue >= 4200 && exp.CurrentIntValue < 5000 ){
					rank.CurrentIntValue = 8;
					baseDMG.CurrentIntValue = 45;
					baseHP.CurrentIntValue = 55;
					nextRank.CurrentIntValue = 500 - (exp.CurrentIntValue/10);
				}

				if( exp.CurrentIntValue >= 5000 && exp.CurrentIntValue < 6000 ){
					rank.CurrentIntValue = 9;
					baseDMG.CurrentIntValue = 55;
					baseHP.CurrentIntValue = 60;
					nextRank.CurrentIntValue = 600 - (exp.CurrentIntValue/10);
				}

				if( exp.CurrentIntValue >= 6000 && exp.CurrentIntValue < 7200 ){
					rank.CurrentIntValue = 10;
					baseDMG.CurrentIntValue = 60;
					baseHP.CurrentIntValue = 70;
					nextRank.CurrentIntValue = 720 - (exp.CurrentIntValue/10);
				}

				if( exp.CurrentIntValue >= 7200 && exp.CurrentIntValue < 8400 ){
					rank.CurrentIntValue = 11;
					baseDMG.CurrentIntValue = 65;
					baseHP.CurrentIntValue = 80;
					nextRank.CurrentIntValue = 840 - (exp.CurrentIntValue/10);
				}

				if( exp.CurrentIntValue >= 8400 && exp.CurrentIntValue < 9600 ){
					rank.CurrentIntValue = 12;
					baseDMG.CurrentIntValue = 70;
					baseHP.CurrentIntValue = 90;
					nextRank.CurrentIntValue = 960 - (exp.CurrentIntValue/10);
				}

				if( exp.CurrentIntValue >= 9600 && exp.CurrentIntValue < 10800 ){
					rank.CurrentIntValue = 13;
					baseDMG.CurrentIntValue = 75;
					baseHP.CurrentIntValue = 100;
					nextRank.CurrentIntValue = 1080 - (exp.CurrentIntValue/10);
				}

				if( exp.CurrentIntValue >= 10800 && exp.CurrentIntValue < 12000 ){
					rank.CurrentIntValue = 14;
					baseDMG.CurrentIntValue = 80;
					baseHP.CurrentIntValue = 110;
					nextRank.CurrentIntValue = 1200 - (exp.CurrentIntValue/10);
				}

				if( exp.CurrentIntValue >= 12000 && exp.CurrentIntValue < 13500 ){
					rank.CurrentIntValue = 15;
					baseDMG.CurrentIntValue = 85;
					baseHP.CurrentIntValue = 120;
					nextRank.CurrentIntValue = 1350 - (exp.CurrentIntValue/10);
				}

				if( exp.CurrentIntValue >= 13500 && exp.CurrentIntValue < 15000 ){
					rank.CurrentIntValue = 16;
					baseDMG.CurrentIntValue = 90;
					baseHP.CurrentIntValue = 130;
					nextRank.CurrentIntValue = 1500 - (exp.CurrentIntValue/10);
				}

				if( exp.CurrentIntValue >= 15000 && exp.CurrentIntValue < 16500 ){
					rank.CurrentIntValue = 17;
					baseDMG.CurrentIntValue = 100;
					baseHP.CurrentIntValue = 140;
					nextRank.CurrentIntValue = 1650 - (exp.CurrentIntValue/10);
				}

				if( exp.CurrentIntValue >= 16500 && exp.CurrentIntValue < 18000 ){
					rank.CurrentIntValue = 18;
					baseDMG.CurrentIntValue = 110;
					baseHP.CurrentIntValue = 150;
					nextRank.CurrentIntValue = 1800 - (exp.CurrentIntValue/10);
				}

				if( exp.CurrentIntValue >= 18000 && exp.CurrentIntValue < 19500 ){
					rank.CurrentIntValue = 19;
					baseDMG.CurrentIntValue = 120;
					baseHP.CurrentIntValue = 160;
					nextRank.CurrentIntValue = 1950 - (exp.CurrentIntValue/10);
				}

				// The top band sets techReq to 0, as the table has no higher rank.
				if( exp.CurrentIntValue >= 19500 && exp.CurrentIntValue < 22000 ){
					rank.CurrentIntValue = 20;
					baseDMG.CurrentIntValue = 150;
					baseHP.CurrentIntValue = 200;
					nextRank.CurrentIntValue = 0;
				}
				
				hasChanged.CurrentIntValue = 1;
			}
			
		}
		
	}
}
