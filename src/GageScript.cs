/*
 * Drives the special gauge: a ring of 360 one-degree segments that fills as attacks score and
 * drains after the special is used. GageUp raises NowGage and sets the target UpGage; Update then
 * shows segments up to that target, and a full ring enables and brightens the special button.
 * usedGage turns on the sword and special collider, and Update drains the ring over GageTime
 * seconds, then resets all counters. The static GageUpFlg and UsedGage are shared with the attack
 * and character scripts.
 */
using UnityEngine;

public class GageScript : MonoBehaviour 
{
	public GameObject Gage;
	GameObject[] GageControll;
	public float MaxGage;
	public static float NowGage;
	int Count;

	public int UpGage;
	public bool DownGage;
	public bool UpGageFlg;
	public static bool GageUpFlg;

	public static bool UsedGage;

	public GameObject Sword;

	int NowCount;

	public SpriteRenderer _character;
	SpriteRenderer _ButtonBack;

	public float GageTime;
	public GameObject SpecialCollider;

	// Use this for initialization
	void Start () 
	{
		UsedGage = false;
		GageUpFlg = false;
		NowGage =0;
		_ButtonBack = GetComponent<SpriteRenderer>();
		_ButtonBack.color = new Color (1.0f, 1.0f, 1.0f,0.5f);
		_character.color = new Color(0,0,0);
		transform.collider.enabled = false;
		Count = 0;
		// Segment i is rotated i degrees, so the 360 segments together form the full ring.
		GageControll = new GameObject[360];
		for(int i=0;i<360;i++)
		{
			NowCount = 0;
			GageControll[i] = Instantiate(Gage) as GameObject;
			GageControll[i].transform.parent = transform;
			GageControll[i].transform.localPosition = new Vector3(0,0,0);
			GageControll[i].transform.localRotation = Quaternion.Euler(0,0,i);
			GageControll[i].name = "GageObj" + i.ToString();
			GageControll[i].SetActive(false);
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(PlayerStatus.GameOverFlg || PlayerStatus.PauseFlg){return;}
		if(GageUpFlg)
		{
			// Scored attacks set this flag; it is consumed here one gauge step at a time.
			GageUpFlg = false;
			GageUp();
		}
		if(DownGage)
		{
			if(Count>0)
			{
				// Draining removes 360/GageTime segments per second; with GageTime 5 and a 0.02 s
				// frame, 360 minus 1.44 truncates to 358.
				UpGage = (int)(UpGage - Time.deltaTime*360 / GageTime);
				if(UpGage <= 0)
				{
					UpGage =0;
				}
				// Segments are switched off from the top down until Count equals UpGage.
				for(int i=Count;i>UpGage;i--)
				{
					GageControll[Count-1].SetActive(false);
					Count --;
					NowCount--;
				}
			}
			else
			{
				// An empty ring ends the special and resets every counter and flag to its starting
				// state.
				DownGage = false;
				UpGageFlg = false;
				UpGage = 0;
				Count = 0;
				NowCount = 0;
				NowGage = 0;
				UsedGage = false;
				Sword.SetActive(false);
				SpecialCollider.SetActive(false);
			}
		}
		else if(UpGageFlg)
		{
			if(Count < UpGage)
			{
				// Filling shows about 360 segments per second, capped at the target.
				Count = (int)(Count + Time.deltaTime * 360);
				if(Count >= UpGage)
				{
					Count = UpGage;
				}
				for(int i=NowCount;i<Count;i++)
				{
					GageControll[i].SetActive(true);
					NowCount ++;
				}
			}
			else
			{
				// Only a completely full ring arms the special button.
				if(Count >= 360)
				{
					transform.collider.enabled = true;
					_ButtonBack.color = new Color(1.0f, 1.0f, 1.0f,1.0f);
					_character.color = new Color(1.0f, 1.0f, 1.0f);
					
				}
				UpGageFlg = false;
			}
		}
	}

	public void usedGage()
	{
		SceneController.Instance.GetTrofi(3);
		SpecialCollider.SetActive(true);
		Sword.SetActive(true);
		UsedGage = true;
		DownGage = true;
		transform.collider.enabled = false;
		_ButtonBack.color = new Color(1.0f,1.0f,1.0f,0.5f);
		_character.color = new Color(0,0,0);
	}

	public void GageUp()
	{
		// Once NowGage reaches MaxGage further calls do nothing, so the full sound plays once.
		if(NowGage < MaxGage)
		{
		NowGage ++;
		// With MaxGage 5, the first step gives 0.2*360 = 72 segments.
		UpGage = (int)((NowGage / MaxGage)*360);
		UpGageFlg = true;
			if(NowGage == MaxGage)
			{
				SoundManager.Instance.PlaySE(5);
			}
	}
	}
}
