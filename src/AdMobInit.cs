using UnityEngine;


public class AdMobInit : MonoBehaviour {

	public string[] androidTestDevices;
	public string adMobPID = "YOUR_ADMOB_PUBLISHER_ID";
	// Use this for initialization
	void Start () {
		
	
	}
}
