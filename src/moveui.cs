using UnityEngine;

//UI를 따라오게 만든다.
public class moveui : MonoBehaviour {
	//타겟의 로테이션을 따라감
	public GameObject diveCen;
	private float thisRoY;
	private float thisPositionX;
	private float thisPositionZ;

	// Use this for initialization
	void Start () {
		//처음 위치 지정
		this.transform.position = new Vector3 (-9, 4, -20);
		thisPositionX = this.transform.position.x;
		thisPositionZ = this.transform.position.z;

	}
	
	// Update is called once per frame
	void Update () {
		//플레이어 회전
		this.transform.localRotation = Quaternion.Euler(0,diveCen.transform.eulerAngles.y,0);
		//위치 차이가 0.2 이상일때 실행한다.
		if(Mathf.Abs(this.transform.position.x-diveCen.transform.position.x)>0.2f || Mathf.Abs(this.transform.position.z-diveCen.transform.position.z)>0.2f){
			//러프로 부드럽게 보간시킨다.
			thisPositionX = Mathf.Lerp(this.transform.position.x, diveCen.transform.position.x,Time.deltaTime*3 );
			thisPositionZ = Mathf.Lerp(this.transform.position.z, diveCen.transform.position.z,Time.deltaTime*3 );
		}
		//위치를 결정한다.
		this.transform.position = new Vector3 (thisPositionX, this.transform.position.y, thisPositionZ);
	}
}
