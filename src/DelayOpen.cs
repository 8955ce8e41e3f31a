/*
 * Counts down t frames from Start. When the count reaches zero it disables menuObject, and two
 * frames later it re-enables it.
 */
using UnityEngine;
[System.Serializable]
public class DelayOpen : MonoBehaviour{ 
	public MenuWindow menuObject;
	public float t;
	public float cycleDelay;
	public void Start () {
		cycleDelay=t;		
	}
	
	public void Update () {
		cycleDelay-=1;
		if(cycleDelay==0 && menuObject)
		{
		menuObject.enabled=false;			
		}
		if(cycleDelay==-2 && menuObject)
		{
		menuObject.enabled=true;			
		}
			
	}
}
