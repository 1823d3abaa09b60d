using UnityEngine;

public class SpiralRotate : MonoBehaviour 
{
	public Vector3 rotSpd = new Vector3 (0, 0, 200);

	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		// rotSpd is degrees per second; smoothDeltaTime softens frame spikes.
		this.transform.Rotate(Time.smoothDeltaTime*rotSpd);
	}
}
