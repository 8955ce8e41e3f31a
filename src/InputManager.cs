using UnityEngine;
using System;

[Serializable]
public class DirectionControls{
/*
 * Direction (joystick or swipe) that responsible for listening input controls and get direction in expected format
*/
	[Serializable]
	public enum InputTypes{AutoChoosing, Mouse, Keyboard, Joystick, TouchStick, Touching, Accelerometer};
	public KeyboardDirectionControls keyboard;
	public touch_Stick touch_stick;
	public Accelerometer_control accelerometer;
	public InputTypes inputType;
}

[Serializable]
public class ButtonControls{
/* 
 * Button of our input controls, attach it to "Buttons" controls array ind InputManager object
*/
	public string caption;
	public KeyCode keyboard;
	public KeyCode gamepad;
	public touch_Button touch;
	public int mouse = -1;
	private bool pressed = false;

	public virtual bool isPressed() {
		return pressed;
	}

	public virtual void Pressed(bool state){
		pressed = state;
	}
}

[Serializable]
public class KeyboardDirectionControls{
/*
 *  Holder of keyboard direction controls
*/	
	public KeyCode forward = KeyCode.W;
	public KeyCode backward = KeyCode.S;
	public KeyCode left = KeyCode.A;
	public KeyCode right = KeyCode.D;
}

[Serializable]
public class InputManager : MonoBehaviour{
/*
InputManager Object.
	Execute game command or movement depending on var type
	Attache this script to end-game-object, that respond for input. It may va Player, if you want player to move on input
*/
	public DirectionControls directionControl;
	public ButtonControls[] buttonsControl;
	private Vector2 direction = Vector2.zero;
		
	public void Start(){
		//we checks for what input type was selected
		if(directionControl.inputType == DirectionControls.InputTypes.AutoChoosing){
			//if we have some joistic connected we will use it
			if(Input.GetJoystickNames().Length > 0)
				directionControl.inputType = DirectionControls.InputTypes.Joystick;
			//if not we will use touch input
			else if(directionControl.touch_stick)
				directionControl.inputType = DirectionControls.InputTypes.TouchStick; //prioritize Joystick only if it assigned, not default used for collis
			else
				directionControl.inputType = DirectionControls.InputTypes.Touching;
		}
	}

	public void Update () {
		
		if(directionControl.inputType == DirectionControls.InputTypes.Touching || directionControl.inputType == DirectionControls.InputTypes.Mouse){
			Vector3 touch = Input.mousePosition;
			//return normalized vector, where 0, 0 it's centre of screen
			direction.x = -Mathf.Clamp((Screen.width*0.5f-touch.x)/(Screen.width*0.5f), -1, 1);
			direction.y = -Mathf.Clamp((Screen.height*0.5f-touch.y)/(Screen.height*0.5f), -1, 1);
		} else if(directionControl.inputType == DirectionControls.InputTypes.Keyboard){
			//return forward, left, backward or right of direction
			if(Input.GetKey(directionControl.keyboard.forward)) direction.y = Input.GetAxis ("Vertical");
			else if(Input.GetKey(directionControl.keyboard.backward)) direction.y = Input.GetAxis ("Vertical");
			else direction.y = 0;
			if(Input.GetKey(directionControl.keyboard.left)) direction.x = Input.GetAxis ("Horizontal");
			else if(Input.GetKey(directionControl.keyboard.right)) direction.x = Input.GetAxis ("Horizontal");
			else direction.x = 0;
		} else if(directionControl.inputType == DirectionControls.InputTypes.Joystick){
			// With no joystick connected, the direction keeps its last value.
			if(Input.GetJoystickNames().Length > 0){//if there one or more joisticks connected 
				direction.y = Input.GetAxisRaw ("Vertical");//return vertical direction
				direction.x = Input.GetAxisRaw ("Horizontal");//return horizontal direction
			}
		} else if(directionControl.inputType == DirectionControls.InputTypes.TouchStick){
			if(directionControl.touch_stick)
				direction = directionControl.touch_stick.position;
		} else if(directionControl.inputType == DirectionControls.InputTypes.Accelerometer) {
			if(directionControl.accelerometer)
			direction = new Vector2(directionControl.accelerometer.GetDirection().y, directionControl.accelerometer.GetDirection().x);
		}
		
		//Update buttons states, while setting them to inputed touches :)
		if(buttonsControl.Length>0){//first check if there is at east 1 element in the array
			for(int i = 0; i<buttonsControl.Length; i++){ // and check everybutton object in it
				if(buttonsControl[i].touch)//check if it is assigned 
					buttonsControl[i].Pressed(buttonsControl[i].touch.isTouched());
				else
					Debug.Log("Looks like there is no 'touch' object with index "+i.ToString()+" in obuttonsControl array in Input manager script of "+this.gameObject.name);
				// In joystick mode the gamepad key state overwrites the touch state just set, so
				// the gamepad wins.
				if(Input.GetJoystickNames().Length > 0 && directionControl.inputType == DirectionControls.InputTypes.Joystick)
					buttonsControl[i].Pressed(Input.GetKey(buttonsControl[i].gamepad));
			}
		}
	}

	public Vector2 GetDirection () {
		//Just return direction as result
		return direction;
	}
}
