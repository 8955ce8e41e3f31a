using UnityEngine;

public class PlayerMovement : MonoBehaviour {
	
	/*
	Player movement script. Use it to control player2D or player3D.
	Attach this script to player and assign control object in the inspector
	*/
	public InputManager inputManager;
	public float speed = 5.0f;
	public Rigidbody bullet;
	//Set true if you want to use force rotation movement instead of input movement, for example to make car moving :)
	public bool rotationMovement = false;
	private Vector2 direction;
	private Vector3 initialPosition;
	private Vector3 initialRotation;
	private float timeToNextShoot;
	private int toolbarInt;
	
	/// <summary>
	/// This is an offset per frame, not scaled by deltaTime, so speed is in units per frame; e.g.
	/// direction (0.5, -1) with speed 5 gives (2.5, 0, -5).
	/// </summary>
	public Vector3 GetPositionOffset () {
		return new Vector3(direction.x, 0, direction.y)*speed;
	}
	
	public Vector3 GetRotation2D (Vector3 initialRotation) {
		// Vector2.Angle is unsigned (0–180), so the sign of the turn comes from direction.y.
		if(direction.y<=0)
			return new Vector3(0, initialRotation.y+Vector2.Angle(new Vector2(1, 0), direction), 0);
		else
			return new Vector3(0, initialRotation.y-Vector2.Angle(new Vector2(1, 0), direction),0);
	}

	public Vector3 GetRotation (Vector3 initialRotation) {
		return new Vector3(initialRotation.x, initialRotation.y-90+direction.x*speed, initialRotation.z+direction.y*speed);
	}

	public Vector3 GetWorldPosition (Camera camera, float yPos) {
		Vector2 pos = new Vector2();
		// This maps direction from -1..1 onto 0..screen size, so 0 is the screen centre and 1 is
		// the right or top edge.
		pos.x = Screen.width/2 + direction.x*Screen.width/2;
		pos.y = Screen.height/2 + direction.y*Screen.height/2;
		// The depth is measured as the camera height above yPos, so the point lands on that plane
		// only for a camera looking straight down.
		return camera.ScreenToWorldPoint(new Vector3(pos.x, pos.y, camera.transform.position.y-yPos));
	}
	
	public void Start() {	
		if(!inputManager)
			inputManager = (InputManager)this.GetComponent("InputManager");
		initialPosition = this.transform.position;
		initialRotation = transform.eulerAngles;
	}
	
	public void Update () {
		if(inputManager){
			direction = inputManager.GetDirection();
			if(!rotationMovement)
				this.transform.position = this.transform.position + GetPositionOffset();			
			else
				this.transform.eulerAngles = GetRotation(initialRotation);
			
			if(inputManager){//If there is at least 1 element in input buttons array
				try{
					// Button 0 fires at most once every 0.3 s. Button 1 has no cooldown and fires
					// every frame it is held.
					if(inputManager.buttonsControl[0].isPressed() && Time.time > timeToNextShoot){
						Shoot(bullet);
						timeToNextShoot = Time.time + 0.3f;
					}
					if(inputManager.buttonsControl[1].isPressed())
						Shoot(bullet);
				}catch(System.Exception){
					Debug.Log("ERROR: Probably buttonsControl array is empty or shorter that should be, please check "+inputManager.name);
				}
			}
		}	
	}
	
	public void OnGUI () {
		GUI.Label (new Rect (0,50,250,25), "Direction: "+direction.x+", "+direction.y);
		
		if (GUI.Button (new Rect ((Screen.width-126)/2,Screen.height-50,126,50), "Load another demo")) {
			if(Application.loadedLevel == 0)
				Application.LoadLevel(1);
			else
				Application.LoadLevel(0);
		}
		
		string[] toolbarStrings = new string[] {"Gamepad", "TouchStick", "Touching", "Gyroscope"};
		toolbarInt = GUI.Toolbar (new Rect (5,5,470,40), toolbarInt, toolbarStrings);	
		// The toolbar index from Joystick on maps the labels onto Joystick, TouchStick, Touching and
		// Accelerometer, so the enum order must not change.
		if(inputManager)
			inputManager.directionControl.inputType = (DirectionControls.InputTypes)(toolbarInt+(int)DirectionControls.InputTypes.Joystick);
	}
	
	public void Shoot (Rigidbody bullet) {     
        Rigidbody clone = null;
        float strenght = 50;
        if(bullet){
        	clone = (Rigidbody)Instantiate(bullet, bullet.position, bullet.rotation);
        	clone.gameObject.SetActive(true);
        	// The bullet travels along the player's local right axis at 50 units per second.
        	clone.velocity = transform.TransformDirection(Vector3.right * strenght);
        } else
        	Debug.Log("Please assign rigidbody object to 'bullet' parameter of "+this.gameObject.name);
	}
}
