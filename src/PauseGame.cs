using UnityEngine;
/* 
     Script allows to pause your game when press "Exit" button, for example
*/


public class PauseGame : MonoBehaviour{
	public int t;
	public MenuWindow menuObject; //how do you call MenuWindow, that must be toggled off/on
	public object ellapsed;
	private bool wasPaused;

	public void Start (){
	}
	public void  Update (){
		
		// t counts down one per frame and stops at -3. The menu is hidden when t reaches 0 and
		// shown, with time paused, at -1, so a positive t delays the pause by that many frames.
		if(t>=-2)
		t--;
			
		   if(t == 0 && menuObject)//set menu window hidden
		   menuObject.enabled=false;//because we pause game, we can't handle time counting so we start counting at -2 and allow menuobject to be visible for some time
		   if(t==-1){
		   	if(menuObject)//set menu window visible
		   	menuObject.enabled=true;
			 if(GetComponent<MenuWindow>().enabled){//if visible, pause time
				Time.timeScale = 0;	
				
				// Music is muted only if it was on, and wasPaused remembers that this script muted
				// it, so only that mute is undone below.
				if(PlayerPrefs.GetInt("isMusicMuted")==0){//check if music is not muted
					PlayerPrefs.SetInt("isMusicMuted", 1);
					wasPaused = true;
				}
			 }
			}
			
		if(wasPaused && !GetComponent<MenuWindow>().enabled){// if menu is closed and we muted the music we unmute it and keep track that we are ok now
				PlayerPrefs.SetInt("isMusicMuted", 0);
				wasPaused = false;
		}
	}
}
