/*
 * Spins p1 and p2 about the up axis at 20 and 80 degrees per second in opposite directions. When
 * Camera_left enters the trigger, it plays PotalSound, sends pillto 0.01 to MovPlayer, and loads
 * level01 after one second.
 */
using UnityEngine;

public class Ready : MonoBehaviour {
	public GameObject p1;
	public GameObject p2;
	public GameObject MovPlayer;
	public AudioClip PotalSound;

	// Use this for initialization
	void Start () {
	
	}

    
    // 업데이트 함수
    void Update()
    {
		p1.transform.Rotate(Vector3.up * -Time.deltaTime * 20.0f);
		p2.transform.Rotate(Vector3.up * Time.deltaTime * 80.0f);
    }

    void OnTriggerEnter(Collider other) 
	{
        if(other.gameObject.name=="Camera_left")
		{
			Invoke("StartGame",1);
			MovPlayer.SendMessage("pillto",0.01f);
			audio.PlayOneShot(PotalSound);
			
		}
	}
	void StartGame()
	{	
		Application.LoadLevel("level01");
	}
}
