/*
 * Turns a GUITexture into an on-screen touch button. Start rescales its pixel inset from an
 * 800x480 reference layout to the real screen and builds a screen-space hit rectangle. Update then
 * tracks one touch inside that rectangle and shows the texture at scaleOnTouch only while that
 * touch is held. isTouched reports whether a touch is being tracked.
 */
using UnityEngine;
[System.Serializable]
public class touch_Button : MonoBehaviour {
	public Vector2 scaleOnTouch;
	public bool debugInfo;
	private GUITexture gui;
	private Rect touchZone;
	private int touch_Id=-1;
	private Vector2 defaultScreenSize=new Vector2(800,480);
	private Vector2 screenSizeMultiplier=new Vector2(0,0);
	public void Start () {
		// Example: a 1600x960 screen gives multipliers of 2 and 2, so a 100x50 inset becomes
		// 200x100.
		screenSizeMultiplier.x=Screen.width/defaultScreenSize.x;
		screenSizeMultiplier.y=Screen.height/defaultScreenSize.y;
		gui=(GUITexture)GetComponent(typeof(GUITexture));
		float prX=gui.pixelInset.x*screenSizeMultiplier.x;
		float prY=gui.pixelInset.y*screenSizeMultiplier.y;
		float prW=gui.pixelInset.width*screenSizeMultiplier.x;
		float prH=gui.pixelInset.height*screenSizeMultiplier.y;
		gui.pixelInset=new Rect(prX,prY,prW,prH);
		touchZone=gui.pixelInset;
		// The transform position is in viewport units, so multiplying by the screen size adds the
		// pixel position of the texture's anchor.
		touchZone.x+=transform.position.x*Screen.width;
		touchZone.y+=transform.position.y*Screen.height;
	}
	public void Update () {
		int touchCount=Input.touchCount;
		// The texture is hidden at the start of each frame, and the branches below restore the
		// scale only while a touch is inside the zone.
		gui.transform.localScale=new Vector3(0,0,0);
		
		
		if(touchCount>0) {
			Touch touch;
						// A stored index at or past the current touch count starts a new search.
						// If several touches are inside the zone, the last one found is kept.
						if (touch_Id<0 || touch_Id>=touchCount)
							{
								for (int i=0; i<touchCount; i++) 
								{
									touch=Input.GetTouch(i);
									
										if(touchZone.Contains(touch.position))
										{
											gui.transform.localScale=new Vector3(scaleOnTouch.x,scaleOnTouch.y, 0);
											touch_Id=i;
										}
			
								}
							}
							else
							{
								touch=Input.GetTouch(touch_Id);
											// Tracking is dropped when the touch leaves the zone
											// or its phase is Ended or Canceled.
											if(!(touchZone.Contains(touch.position) && touch.phase!=TouchPhase.Ended && touch.phase!=TouchPhase.Canceled))
											{
													touch_Id=-1;
											}
											else
											{
												gui.transform.localScale=new Vector3(scaleOnTouch.x,scaleOnTouch.y, 0);
											}
							}
					
		}
		else
		{
			touch_Id=-1;
		}
	}
	public void OnGUI () {
		if(debugInfo)
		{
			GUI.Label(new Rect(touchZone.x,Screen.height-touchZone.center.y,150,25), "Touch ID: "+touch_Id);
			GUI.Label(new Rect(touchZone.x,Screen.height-touchZone.center.y+25,150,25), "Is touched: "+isTouched());	
		}
	}
	

	public bool isTouched()
	{
		return touch_Id<0?false:true;
	}
	
}
