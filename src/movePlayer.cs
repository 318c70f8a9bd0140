using UnityEngine;

//어둠의 구멍 점이동 신이동
public class movePlayer : MonoBehaviour {
	//판정범위 CameraLeftcoll 와 충돌하면 이동
	public GameObject cameraLeftcoll;
	//이동대상
	public GameObject MovPlayer;


	public GameObject potalTaget; 
	private string potalTagetname;

	public AudioClip PotalSound;
	// Use this for initialization
	void Start () {
		//타겟 이름 저장
		potalTagetname = potalTaget.name;
	}
	
	// Update is called once per frame
	void Update () {
	}

	void OnTriggerEnter(Collider other){
		if(other.gameObject == cameraLeftcoll){
			//이동시
			MovPlayer.SendMessage("pillto", 0.01f);			
			MovPlayer.SendMessage("pillto1", potalTagetname);
			audio.PlayOneShot(PotalSound);

		}
	}
}
