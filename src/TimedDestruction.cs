using UnityEngine;
/* 
     This script allows to set random lifetime of objects and not to destroy objects
If they are visible in the camera.
*/

public class TimedDestruction : MonoBehaviour {
	public float lifeTime = 3.0f;
	public bool onlyIfNotVisible;
	public bool randomize;
	public Vector2 randomized_LifeTime_limits;
	private bool ReadyToDestroy; 
	
	public void Start () {
		if(randomize){
			// After Start, lifeTime holds an absolute Time.time deadline instead of a duration.
			lifeTime = Time.time+Random.Range(randomized_LifeTime_limits.x, randomized_LifeTime_limits.y);
			randomize = false;
		} else
			lifeTime +=Time.time;
		
		// With onlyIfNotVisible set, nothing is destroyed until the renderer first leaves the
		// view. The visibility callbacks only fire for objects with a Renderer.
		ReadyToDestroy = !onlyIfNotVisible;
	}
	
	public void OnBecameInvisible () {
		if(onlyIfNotVisible)
			ReadyToDestroy = true;
	}
	
	public void OnBecameVisible () {
		if(onlyIfNotVisible)
			ReadyToDestroy = false;
	}
	
	public void Update () {
		if(Time.time>lifeTime && ReadyToDestroy)
			Destroy (this.gameObject);
	}
}
