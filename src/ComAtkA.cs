/*
 * Moves attack objects and doors in response to levelAtk messages from ComAtk. Start caches every
 * object's position, and PosReset relies on those cached values. levelAtk first moves all four atk
 * objects to atkResetPosition and stores the level. The next Update then acts on it once: level 1
 * restores atk0 and atk00 and moves both doors away, level 2 restores everything, and levels 3 and
 * 4 only clear.
 */
using UnityEngine;

public class ComAtkA : MonoBehaviour {
	public GameObject atk0;
	public GameObject atk00;
	public GameObject atkA;
	public GameObject atkB;

	public GameObject door1;
	public GameObject door2;

	private Vector3 atk0_p;
	private Vector3 atk00_p;
	private Vector3 atkA_p;
	private Vector3 atkB_p;
	
	private Vector3 door1_p;
	private Vector3 door2_p;

	/// <summary>
	/// A value of 0 means no pending command; each branch clears it so its action runs for one
	/// frame only.
	/// </summary>
	private int atkLevel;

	/// <summary>
	/// Objects are moved here to take them out of play, and later returned to their cached
	/// positions.
	/// </summary>
	Vector3 atkResetPosition = new Vector3(0,50,0);



	// Use this for initialization
	void Start () {
		door1_p = door1.transform.position;
		door2_p = door2.transform.position;
		atk0_p = atk0.transform.position;
		atk00_p = atk00.transform.position;
		atkA_p = atkA.transform.position;
		atkB_p = atkB.transform.position;
	}

	void PosReset()
	{
		door1.transform.position = door1_p;
		door2.transform.position = door2_p;
		atk0.transform.position = atk0_p;
		atk00.transform.position = atk00_p;
		atkA.transform.position = atkA_p;
		atkB.transform.position = atkB_p;
	}

	// Update is called once per frame
	void Update () {
		if(atkLevel == 1)
		{
			atkLevel =0;
			atk0.transform.position = atk0_p;
			atk00.transform.position = atk00_p;
			door1.transform.position = atkResetPosition;
			door2.transform.position = atkResetPosition;
		}
		if(atkLevel == 2)
		{
			atkLevel =0;
			PosReset();
		}
		if(atkLevel == 3)
		{
			atkLevel =0;
		}
		if(atkLevel == 4)
		{
			atkLevel =0;
		}
	}

	void levelAtk(int lv)
	{
		atk0.transform.position = atkResetPosition;
		atk00.transform.position = atkResetPosition;
		atkA.transform.position = atkResetPosition;
		atkB.transform.position = atkResetPosition;
		atkLevel = lv;

	}
}
