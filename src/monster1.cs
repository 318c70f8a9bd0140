/*
 * Drives a monster through a state machine held in ccFire. It rises into place at one of three
 * random spots, spins while throwing the cenn object, charges forward, and is pulled toward
 * Camera_left when it touches that object. Update runs the branch for the current state each
 * frame. OnTriggerEnter and delayed Invoke calls switch ccFire and the playerSC flag between
 * frames. Several branches can run in one frame, because each later test sees the value set by the
 * branch above it.
 */
using UnityEngine;

//몬스터 화살 던진 운동
public class monster1 : MonoBehaviour {
	public GameObject cenn;

	/// <summary>
	/// Seconds counter shared by the spin timing in state 1 and the recentering of cenn every 0.7 s
	/// while charging.
	/// </summary>
	private float cennZ;
	private int rightleft;
	private int ccFire = 1;
	public Animator CAni;
	private Vector3 resetpo1, resetpo2, resetpo3;
	private float positiony;
	private float allResetTimer;
	private GameObject DiveLeft, Divecoll;
	private int playerSC;
	private Vector3 cennScale;
	private float totalSpeed;

	public AudioClip MosSound;

	void Start () {
		totalSpeed =1;
		cennScale = cenn.transform.localScale;
		Divecoll = GameObject.Find ("coll");
		DiveLeft = GameObject.Find ("Camera_left");
		//리셋 위치(색 표시 지점)
		resetpo1 = new Vector3 (-38, 7, 1);
		resetpo2 = new Vector3 (-20, 7, -3);
		resetpo3 = new Vector3 (-26, 7, -17);
		rightleft = 1;
		//돌기 시작
		ccFire = 2;
	}

	private void playerscTime() {
		playerSC = 1;
		cenn.transform.localScale = cennScale;
	}
	
	private void playerscTime0() {
		playerSC = 1;
		cenn.transform.localScale = cennScale;
		cenn.transform.position = new Vector3 (transform.position.x, transform.position.y+0.8f, transform.position.z); 
	}
	
	private void playerscTime1() {
		ccFire = 0; 
		cenn.transform.localScale = cennScale;		
		}
	
	
	void Update () {
		//ccFire=0 (돌 진행)
		//ccFire=1 (쫒어감)
		//ccFire=2 (다시 세팅)
		//ccFire=3 (나타나)
		//ccFire=4 (빨아들임)

		//이상하게 이동함으로 리셋
		if(transform.position.y < 2 || transform.position.y > 7){
			// Leaving the y range 2 to 7 forces a respawn. The reset spots sit at y 7, which does
			// not trigger this again.
			ccFire = 2;
		}

		if (ccFire == 0) {
			//ccfire 0이면서 player한테 부딫혀서 사라짐
			if(playerSC==0){
				cenn.transform.position += transform.forward * Time.deltaTime*4;
				// Scale grows by a factor of (1 + 3·deltaTime) each frame, about 1.05 per frame at
				// 60 fps, until playerscTime restores it.
				cenn.transform.localScale = cenn.transform.localScale*(1+Time.deltaTime*3);
			}
			//ccfire 0이면서 player한테 돌진함.
			if(playerSC==1){
				transform.position += transform.forward * Time.deltaTime*1.5f*totalSpeed;
				cenn.transform.position += transform.forward * Time.deltaTime*2;
				cennZ +=Time.deltaTime;
				if(cennZ>0.7f){
					cennZ=0;
					cenn.transform.position = new Vector3 (transform.position.x, transform.position.y+0.8f, transform.position.z); 
				}
				//캐릭터의 애니메이션
				if(!CAni.GetCurrentAnimatorStateInfo(0).IsName("run")){
					CAni.SetTrigger("idru");
				}				
				allResetTimer=0;						

			}
		}
		//ccFire 1 (공격 돌기 360도)
		if (ccFire == 1) {
			// ccFireRe yields -1 or 0, so 0 becomes 1 and the spin direction is always -1 or 1.
			if(rightleft==0){rightleft=1;}
			cennZ+=Time.deltaTime;
			transform.Rotate (Vector3.up * Time.deltaTime * rightleft * 60*totalSpeed);
			cenn.transform.position += transform.forward * Time.deltaTime*2.5f;
			//캐릭터의 애니메이션
			if(!CAni.GetCurrentAnimatorStateInfo(0).IsName("idle")){		
				CAni.SetTrigger("ruid");
			}						
			// After more than one second of spinning, the throw starts. playerscTime begins the
			// charge 1 s later, and ccFireRe picks a new spin direction after 10 s.
			if (cennZ > 1) {
				playerSC = 0;
				ccFire = 0;
				Invoke ("ccFireRe", 10); 
				Invoke ("playerscTime", 1); 					
				cenn.transform.position = new Vector3 (transform.position.x, transform.position.y+0.8f, transform.position.z);
			}
			allResetTimer+=Time.deltaTime;
			// allResetTimer only grows here and is zeroed while charging, so ten seconds in this
			// state sends the monster back to a reset spot.
			if(allResetTimer>10){
				allResetTimer=0;
				ccFire=2;
			}
		} 

		//제자리로
		if (ccFire == 2) {
			// The integer Range excludes its maximum, giving 1 to 3. One spot is always chosen,
			// and state 3 follows in the same frame.
			int randResetlocation = Random.Range (1, 4); 
			if(randResetlocation==1){
				transform.position = resetpo1;
				ccFire=3;
				positiony=transform.position.y;
			}
			if(randResetlocation==2){
				transform.position = resetpo2;
				ccFire=3;
				positiony=transform.position.y;
			}
			if(randResetlocation==3){
				transform.position = resetpo3;
				ccFire=3;
				positiony=transform.position.y;
			}
		} 

		//위로 올라오는 연출
		if(ccFire==3){

			// Sinks at 2 units per second, so going from y 7 to 3 takes about two seconds before
			// spinning resumes.
			if(transform.position.y>3){
				positiony-=Time.deltaTime*2;
				transform.position = new Vector3 (transform.position.x, positiony, transform.position.z);
			}
			if(transform.position.y<=3){
				ccFire = 1;
			}
		}

		//빨아들이기
		if (ccFire == 4) {						
			//캐릭터의 애니메이션
			if(!CAni.GetCurrentAnimatorStateInfo(0).IsName("run")){
				CAni.SetTrigger("idru");
			}		
			rigidbody.AddForce(transform.forward * Time.deltaTime * 5000);

			//빨아들일때 방향전환
			float z = DiveLeft.transform.position.z-transform.position.z;
			float x = DiveLeft.transform.position.x-transform.position.x;
			// Atan2(x, z) gives the yaw measured from the +z axis, which matches the y Euler
			// angle, so the monster faces DiveLeft.
			float angle = Mathf.Atan2(x, z) * Mathf.Rad2Deg;
			transform.localRotation = Quaternion.Euler(0,angle,0);

			cenn.transform.position += transform.forward * Time.deltaTime*4;
			cenn.transform.localScale = cenn.transform.localScale*(1+Time.deltaTime*3);
		}
	}
	
	void OnTriggerEnter(Collider other){
		//player에게 부딫히자 마자 ccfire를 0으로 해서, 화살모양 사라지게 함		
		if(ccFire!=3 && other.gameObject != Divecoll&& other.gameObject != DiveLeft && playerSC==1){	
			// Hitting anything but the two named objects while charging and not rising restarts
			// the spin and its timer.
			cennZ=0;
			ccFire=1;											
			cenn.transform.position = new Vector3 (transform.position.x, transform.position.y+0.8f, transform.position.z);

		}
		if (other.gameObject == DiveLeft) {
			audio.PlayOneShot(MosSound);
			cenn.transform.position = new Vector3 (transform.position.x, transform.position.y+0.8f, transform.position.z);
			cenn.transform.localScale = cennScale;
			ccFire = 4;		
			// Pending ccFireRe and playerscTime calls are dropped. cenn is recentered at 1 and 2
			// s, and at 3 s state 0 resumes with playerSC still 1, so the monster charges.
			CancelInvoke();
			Invoke ("playerscTime0", 1); 
			Invoke ("playerscTime0", 2); 
			Invoke ("playerscTime1", 3); 
		}
	}

	void ccFireRe () {
		rightleft= Random.Range (-1, 1);			
	}
}
