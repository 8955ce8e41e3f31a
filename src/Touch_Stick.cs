/*
 * Implements a virtual joystick on a GUITexture whose screen rectangle is the touch zone. A fixed
 * active area is centred where the stick starts. Update picks up a touch inside the zone and moves
 * the texture under the touch while it stays inside the active area. On release it snaps the
 * texture back to the area centre and hides it. Each frame, position holds the zone's offset from
 * the area centre, scaled so each axis runs from -1 to 1.
 */
using UnityEngine;

[System.Serializable]
public class touch_Stick :MonoBehaviour {
	public Vector2 position;
	public Vector2 activeAreaSize;
	public Vector2 scaleOnTouch;
	
	public bool debugInfo;
	
	private Rect guiBoundary;
	private GUITexture gui;
	private Rect touchZone;
	private int touch_Id=-1;
	
	public void Start () {
		gui=(GUITexture)GetComponent(typeof(GUITexture));
		// Only the size is taken from pixelInset; x and y are replaced by the anchor's pixel
		// position.
		touchZone=gui.pixelInset;
		touchZone.x=transform.position.x*Screen.width;
		touchZone.y=transform.position.y*Screen.height;
		
		// The active area is centred on the zone's starting centre and does not move afterwards.
		guiBoundary.x=touchZone.center.x-activeAreaSize.x/2;
		guiBoundary.y=touchZone.center.y-activeAreaSize.y/2;
		guiBoundary.width=activeAreaSize.x;
		guiBoundary.height=activeAreaSize.y;
	}
	
	public void Update () {
		
	// The zone is recomputed every frame because moving the texture moves the zone with it.
	touchZone.x=transform.position.x*Screen.width;
		touchZone.y=transform.position.y*Screen.height;
		
		int touchCount=Input.touchCount;
		
		
		if(touchCount>0) {
			Touch touch;
			
			if (touch_Id<0 || touch_Id>=touchCount)
			{
				for (int i=0; i<touchCount; i++) 
				{
					touch=Input.GetTouch(i);
					
					  	// On the frame a touch is first found, the texture is only moved;
					  	// scaleOnTouch is applied from the next frame by the tracking branch.
					  	if(touchZone.Contains(touch.position) )
						{
							    // Converts the touch position to viewport units, less half the
							    // zone size, so the texture is centred on the touch.
							    gui.transform.position =  new Vector2 ( (touch.position.x-touchZone.width /2)/ Screen.width ,   
						 	(touch.position.y-touchZone.height /2)/Screen.height);

							touch_Id=i;
						}

				}
			}
			else
			{
				touch=Input.GetTouch(touch_Id);
				
				//ID is cahnged when current finger is up from the screen
				if(!(touchZone.Contains(touch.position) && touch.phase!=TouchPhase.Ended && touch.phase!=TouchPhase.Canceled))
				{
						touch_Id=-1;
					// Puts the zone centre back on the area centre. touchZone was already computed
					// this frame, so position shows the reset only on the next frame.
					gui.transform.position = new Vector2 ( (guiBoundary.center.x-touchZone.width /2)/ Screen.width ,   
						 	(guiBoundary.center.y-touchZone.height /2)/Screen.height);
					gui.transform.localScale=new Vector3(0,0, 0);
						       
				}
				else if(guiBoundary.Contains(touch.position))
						{
							     // This runs only while the touch is also inside the active area;
							     // outside it the stick keeps its last place but tracking
							     // continues.
							     gui.transform.position =  new Vector2 ( (touch.position.x-touchZone.width /2)/ Screen.width ,   
						 	(touch.position.y-touchZone.height /2)/Screen.height);
							gui.transform.localScale=new Vector3(scaleOnTouch.x,scaleOnTouch.y, 0);
			}
			}
			
		}
		else
		{
			touch_Id=-1;
			gui.transform.position = new Vector2 ( (guiBoundary.center.x-touchZone.width /2)/ Screen.width ,   
						 	(guiBoundary.center.y-touchZone.height /2)/Screen.height);
			gui.transform.localScale=new Vector3(0,0, 0);

		}
		// Example: area 200 wide centred at x=400, stick centre at 500 gives 1; back to 0 the frame after release.
		position.x=-(guiBoundary.center.x-(touchZone.x+touchZone.width /2))/(guiBoundary.width/2);//x==[-1;1] where -1 is left,1 is right and 0 is neutral
		position.y=-(guiBoundary.center.y-(touchZone.y+touchZone.height /2))/(guiBoundary.height/2);//y==[-1;1] where -1 is down,1 is up and 0 is neutral
	}
	

	
	
	
	public void OnGUI () {
		
	
		if(debugInfo)
		{
			// GUI coordinates have y pointing down, so each label's y is Screen.height minus the
			// area centre.
			GUI.Label(new Rect(guiBoundary.center.x,Screen.height-guiBoundary.center.y,150,25), "Position: "+position);
			GUI.Label(new Rect(guiBoundary.center.x,Screen.height-guiBoundary.center.y+20,150,25), "Touch ID: "+touch_Id);
			GUI.Label(new Rect(guiBoundary.center.x,Screen.height-guiBoundary.center.y+40,150,25), "Is touched: "+isTouched());	
		}
		
	}
	
	public bool isTouched()
	{
		return touch_Id<0?false:true;
	}
	
}
