/*
 * Drives a monster through states held in ccFire. State 2 jumps to a random spawn point and 3
 * descends until y is 3 or below. State 1 turns in place, pushing cenn ahead as a probe. State 0
 * chases by moving forward behind cenn once playerSC is 1. State 4 charges at Camera_left after it
 * enters the trigger. Invoke callbacks switch playerSC and ccFire later, and leaving the 2 to 7
 * height band forces a respawn.
 */
using UnityEngine;

public class monster : MonoBehaviour {
	public GameObject cenn ;

	private float cennZ;
	private int rightleft ;
	/// <summary>
	/// The states are 0 chase, 1 search, 2 respawn, 3 descend and 4 dive.
	/// </summary>
	private int ccFire = 1;
	
	public Animator CAni;
	
	private Vector3 cennScale;

	private Vector3 resetpo1;
	private Vector3 resetpo2;
	private Vector3 resetpo3;
	private float positiony;
	private float allResetTimer;

	private float totalSpeed;

	private GameObject DiveLeft;
	private GameObject Divecoll;

	/// <summary>
	/// A value of 0 lets cenn grow and advance alone; 1 makes the monster itself follow.
	/// </summary>
	private int playerSC;
	public AudioClip MosSound;
	// Use this for initialization
	void Start () {
		totalSpeed = 1;
		cennScale = cenn.transform.localScale;	
		Divecoll = GameObject.Find("coll");
		DiveLeft = GameObject.Find("Camera_left");
		resetpo1 = new Vector3(-25,7,-10);
		resetpo2 = new Vector3(-25,7,-5);
		resetpo3 = new Vector3(-25,7,-15);
		rightleft = 1;
		// The monster starts in the respawn state, so the first Update picks a spawn point.
		ccFire = 2;
	}

	void playerscTime()
	{
		playerSC = 1;
		cenn.transform.localScale = cennScale;	
	}

	void playerscTime0()
	{
		playerSC = 1;
		cenn.transform.localScale = cennScale;
		cenn.transform.position = new Vector3(transform.position.x, transform.position.y+1.5f, transform.position.z);
	}

	void playerscTime1()
	{
		ccFire = 0;
		cenn.transform.localScale = cennScale;
	}

	void Update () 
	{
		// A height outside 2 to 7, for example after falling below 2, sends the monster back to
		// respawn.
		if(transform.position.y <2 || transform.position.y >7)
		{
			ccFire = 2;

		}
		///==========================================================================================
		if(ccFire==0)//===================================ccFire 플레이어감지
		{
			if(playerSC == 0)
			{
				cenn.transform.position += transform.forward * Time.deltaTime * 4;
				// cenn scales by (1 + 2.5·dt) each frame, about 4% per frame at 60 fps.
				cenn.transform.localScale = cenn.transform.localScale * (1.0f + Time.deltaTime * 2.5f);
			}

			if(playerSC == 1)
			{
				transform.position += transform.forward * Time.deltaTime * 1 * totalSpeed;
				cenn.transform.position += transform.forward * Time.deltaTime * 2;
				
				cennZ+=Time.deltaTime;
				// Every 0.7 seconds cenn snaps back to 1.5 units above the monster to restart its
				// forward path.
				if(cennZ>0.7f)
				{	
					cennZ = 0;
					cenn.transform.position = new Vector3(transform.position.x, transform.position.y+1.5f, transform.position.z);
				}
				if(!CAni.GetCurrentAnimatorStateInfo(0).IsName("run"))
				{
					CAni.SetTrigger("idru");
				}

				// Keeps the 10-second search timeout from building up while chasing.
				allResetTimer = 0;
			}
		}

		///==========================================================================================
		if(ccFire==1)//===================================감지안됫을때.
		{		

			// A rightleft of 0 would stop the turn, so it is replaced by 1.
			if(rightleft==0){rightleft = 1;}
				cennZ+=Time.deltaTime;
				transform.Rotate(Vector3.up * Time.deltaTime * rightleft*40 * totalSpeed);
				cenn.transform.position += transform.forward * Time.deltaTime * 2.5f;
				if(!CAni.GetCurrentAnimatorStateInfo(0).IsName("idle"))
				{
					CAni.SetTrigger("ruid");
				}
				// After 0.7 seconds of searching, the monster enters chase with playerSC 0.
				// playerscTime sets playerSC to 1 after 1 second, and ccFireRe picks a new turn
				// direction after 10 seconds.
				if(cennZ>0.7f)
				{
					playerSC = 0;
					ccFire = 0;

					Invoke("ccFireRe",10);
					Invoke("playerscTime",1);
					cenn.transform.position = new Vector3(transform.position.x, transform.position.y+1.5f, transform.position.z);
			
				}

				allResetTimer+=Time.deltaTime;
				// Searching for more than 10 seconds triggers a respawn.
				if(allResetTimer>10)
				{
					allResetTimer=0;
					ccFire = 2;
				}
		}
		if(ccFire==2)//==================================================ccFire 리셋위치
		{
			// The integer Range excludes its maximum, giving 1 to 3, one per spawn point.
			int randResetlocation=Random.Range(1,4);
			if(randResetlocation==1)
			{
				transform.position = resetpo1;
				ccFire = 3;
				positiony = transform.position.y;
			}
			if(randResetlocation==2)
			{
				transform.position = resetpo2;
				ccFire = 3;
				positiony = transform.position.y;
			}
			if(randResetlocation==3)
			{
				transform.position = resetpo3;
				ccFire = 3;
				positiony = transform.position.y;
			}

		}
		if(ccFire==3)//==================================ccFire 리셋 이동_0
		{
			if(transform.position.y >3)
			{
				// Descends 2 units per second, so dropping from 7 to 3 takes about 2 seconds.
				positiony -= Time.deltaTime*2;
				transform.position = new Vector3(transform.position.x,positiony,transform.position.z);
			}
			if(transform.position.y <= 3)
			{
				ccFire = 1;
			}
		}
		if(ccFire==4)//==================================ccFire Dive감지(트리거에 들어오면...)
		{
			if(!CAni.GetCurrentAnimatorStateInfo(0).IsName("run"))
			{
				CAni.SetTrigger("idru");
			}
			rigidbody.AddForce(transform.forward * Time.deltaTime * 4000);
			float z = DiveLeft.transform.position.z - transform.position.z;
			float x = DiveLeft.transform.position.x - transform.position.x;
			
			// Atan2(x, z) gives the yaw from +z toward +x, matching Euler y, so the monster faces
			// Camera_left.
			float angle = Mathf.Atan2(x,z) * Mathf.Rad2Deg;
			
			transform.localRotation = Quaternion.Euler(0,angle,0);

			cenn.transform.position += transform.forward * Time.deltaTime * 4;
			cenn.transform.localScale = cenn.transform.localScale * (1.0f + Time.deltaTime * 2.5f);
		}
	
	
	}

	void OnTriggerEnter(Collider other) 
	{
		// Collisions are ignored while descending. Otherwise, during a chase, touching anything
		// but coll or Camera_left returns the monster to search with cennZ cleared.
		if(ccFire!=3){
			if(other.gameObject!=Divecoll && other.gameObject!=DiveLeft && playerSC== 1)
			{
				cennZ = 0;
				ccFire = 1;
				cenn.transform.position = new Vector3(transform.position.x, transform.position.y+1.5f, transform.position.z);
			}
		}
		if(other.gameObject==DiveLeft)
		{
			audio.PlayOneShot(MosSound);
			cenn.transform.position = new Vector3(transform.position.x, transform.position.y+1.5f, transform.position.z);
			cenn.transform.localScale = cennScale;
			ccFire = 4;
			
			// This drops pending ccFireRe and playerscTime calls so they cannot overwrite the
			// dive. playerscTime0 at 1 and 2 seconds sets playerSC and recenters cenn, then
			// playerscTime1 at 3 seconds sets ccFire to 0, ending the dive in a chase.
			CancelInvoke();
			Invoke("playerscTime0",1);
			Invoke("playerscTime0",2);	
			Invoke("playerscTime1",3);
		}
	}

	void ccFireRe()
	{
		// The integer Range yields -1 or 0; the search state turns 0 into 1, so the direction is
		// either way.
		rightleft = Random.Range(-1,1);
	}
}
