/*
 * Registers a hit when touching ComAtk00A, monster or monster1. Each hit sends EndCount to BoD and
 * plays a sound. timerA must reach 1 second, so a continuous contact counts roughly once per
 * second.
 */
using UnityEngine;

public class cameraLeftcoll : MonoBehaviour {

	public GameObject BoD;

	private float timerA;
	public AudioClip monsterSound;
	public AudioClip AtkSound;

	// Update is called once per frame
	void Update () {
		if(timerA <=1)
		{
			timerA += Time.deltaTime;
		}
	}
	
	void OnTriggerStay(Collider other) 
	{
		if(timerA >=1)
		{
			if(other.gameObject.name=="ComAtk00A")
			{
				timerA = 0;
				BoD.SendMessage("EndCount");
				audio.PlayOneShot(AtkSound);
			}
			if(other.gameObject.name=="monster" ||other.gameObject.name=="monster1" )
			{
				timerA = 0;
				BoD.SendMessage("EndCount");
				audio.PlayOneShot(monsterSound);
			}

		}

	}
}
