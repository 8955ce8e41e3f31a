using UnityEngine;

public class Accelerometer_control : MonoBehaviour {
/*
	Attache this script to player (if used as director input script, Input manager) and it will provide direction info based on
Accelerometer as normalized vector
*/
	public bool debugInfo = false;
	private Vector3 dir_out = Vector3.zero;
	private Vector3 startDir = Vector3.zero;
	private float AccelerometerUpdateInterval = 1.0f / 60.0f;
	private float LowPassKernelWidthInSeconds  =  1.0f;
	private float LowPassFilterFactor; // tweakable
	private Vector3 lowPassValue = Vector3.zero;
	
	public Accelerometer_control () {
		// With these values the factor is (1/60) / 1 ≈ 0.0167, so each frame moves the filtered
		// value about 1.7% toward the raw reading.
		LowPassFilterFactor = AccelerometerUpdateInterval / LowPassKernelWidthInSeconds;
	}
	
	public void Start () {
		// Seeding with the current reading keeps the filter from ramping up from zero.
		lowPassValue = Input.acceleration;
		Recalibrate();
	}
	
	public void Update () {
		dir_out = Vector3.zero;
		Vector3 accel = LowPassFilterAccelerometer();
		dir_out.y = accel.y-startDir.y;
		dir_out.x = accel.x-startDir.x;
		// Only lengths above 1 are scaled down; smaller tilts pass through unchanged.
		if(dir_out.sqrMagnitude > 1)
			dir_out.Normalize();
	}
	//Returns Acceleration in x, y, z
	public Vector3 GetDirection () {
		return dir_out;
	}
	//Recalibrate acceleration zero position
	public void Recalibrate () {
		// Only x and y are calibrated, because z is never used in the output.
		startDir.y = Input.acceleration.y;
		startDir.x = Input.acceleration.x;
	}

	public void OnGUI () {
		if(debugInfo){
			GUI.Label (new Rect (0,0,250,25), "Acceleration: "+Input.acceleration);
			GUI.Label (new Rect (0,20,250,25), "Dir out: "+dir_out);
			GUI.Label (new Rect (0,40,250,25), "Start dir: "+startDir);
		}
	}

	public Vector3 LowPassFilterAccelerometer() { 
		lowPassValue = Vector3.Lerp(lowPassValue, Input.acceleration, LowPassFilterFactor); 
		return lowPassValue; 
	} 
}
