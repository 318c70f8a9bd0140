/*
 * When Camera_left enters, sends pillto 0.1 to playerD and loads "Ready" one second later.
 */
using UnityEngine;

public class EndGame : MonoBehaviour {
	void Endgame()
	{
		Application.LoadLevel("Ready");
	}

	public GameObject playerD;
	
	// 트리거 충돌가 작동할때 1회 행동하는 함수
	void OnTriggerEnter(Collider other) 
	{
		if(other.gameObject.name=="Camera_left")
		{
			playerD.SendMessage("pillto",0.1f);
			Invoke("Endgame",1);

		}
	}
}
