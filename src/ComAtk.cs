/*
 * Runs a charge-and-cooldown cycle driven by an object named "coll" entering and leaving this
 * trigger. While "coll" stays inside, timerx counts up and the loadingG bar fills. If it leaves
 * early, the bar resets. Once the charge passes loadingTime, ComAtkA is sent levelAtk 1 and ComEnd
 * locks out further triggers. The bar then drains over ReSettime seconds, and TimeOver sends
 * levelAtk 2 and unlocks.
 */
using UnityEngine;

public class ComAtk : MonoBehaviour {
	public GameObject loadingG;
	public GameObject ComAtkA;

	public int AtkLv = 1;
    public float loadingTime = 2.0f;    //로딩 시간.
	/// <summary>
	/// A value of -1 means idle; OnTriggerEnter sets it to 0 to start charging.
	/// </summary>
	private float timerx = -1;
    
    private bool ComEnd;
	public float ReSettime = 60;
    private float ReSettimer;

    // 초기 설정.
    void Start()
    {
        // This overrides any inspector value, so the cooldown is 60 seconds at play time.
        ReSettime = 60;
    }

    // 업데이트 함수
    void Update()
    {
		if(timerx >=0 && timerx <loadingTime)
		{
			timerx += Time.deltaTime;
			// The bar's x-scale grows toward 0.9, so with loadingTime 2 and timerx 1 it is 0.45.
			loadingG.transform.localScale = new Vector3(timerx/loadingTime*0.9f, loadingG.transform.localScale.y, loadingG.transform.localScale.z);
		}

		if(timerx > loadingTime)
		{
			ReSettimer=ReSettime;
			timerx = -1;
			ComEnd = true;
			ComAtkA.SendMessage("levelAtk",1);
			// TimeOver is scheduled for the same span that ReSettimer counts down, so the drain
			// ends as the lock is lifted.
			Invoke("TimeOver",ReSettimer);


		}

		if(ReSettimer >0)
		{
			ReSettimer-= Time.deltaTime;
			// The bar drains from 0.9 toward 0; with 30 of 60 seconds left it is 0.45.
			loadingG.transform.localScale = new Vector3(ReSettimer/ReSettime*0.9f, loadingG.transform.localScale.y, loadingG.transform.localScale.z);
		}
    }

	void TimeOver()
	{
		ComAtkA.SendMessage("levelAtk",2);
		timerx = -1;
		ComEnd = false;
		loadingG.transform.localScale = new Vector3(0, loadingG.transform.localScale.y, loadingG.transform.localScale.z);
	}


    // 트리거 충돌가 작동할때 1회 행동하는 함수
    void OnTriggerEnter(Collider other) 
	{
		// While ComEnd is true, entry and exit are ignored, so the cooldown cannot be restarted or
		// cut short.
		if (!ComEnd) 
		{
			if (other.gameObject.name=="coll")
			{
				timerx=0;

			}

		}
	}
	void OnTriggerExit(Collider other) 
	{
		if (!ComEnd) 
		{
			if (other.gameObject.name=="coll")
			{
				timerx = -1;
				loadingG.transform.localScale = new Vector3(0, loadingG.transform.localScale.y, loadingG.transform.localScale.z);
			}
			
		}
	}
}
