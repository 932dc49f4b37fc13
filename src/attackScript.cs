/*
 * One attack: SetSpeed and SetPos, sent by the spawner, set its lane, start point and direction,
 * then it waits 0.5 s, turns on its three effects and moves along MoveVec at speed units per
 * second. Touching Character ends the game and touching Special gives a bonus. Leaving "Good"
 * disables its collider, and once it is DestroyDistance from that point it earns a bonus;
 * otherwise leaving "Bg" after entering it scores a plain point. Both paths end in GetScore, which
 * raises the gauge and destroys the attack.
 */
using UnityEngine;
using System;

public class attackScript : MonoBehaviour 
{
	float speed;
	Vector3 MoveVec;

	bool CountTimerFlg;
	float CountTIme;

	bool DestroyFlg;
	bool GoodFlg;
	public GameObject GoodParticle;
	float DestroyTimer;
	bool ParticleMake;
	Vector3 DestroyPosition;
	float DestroyDistance;

	public GameObject[] Efect;

	// Use this for initialization
	void Start () 
	{

	}
	
	// Update is called once per frame
	void Update () 
	{
		if(PlayerStatus.GameOverFlg || PlayerStatus.PauseFlg){return;}
		if(GoodFlg)
		{
			// Distance is measured in the XY plane from where it left the Good zone: 2 units for
			// horizontal lanes, 5 for vertical.
			double xState = Math.Pow(DestroyPosition.x - transform.position.x,2);
			double yState = Math.Pow(DestroyPosition.y - transform.position.y,2);
			double dis = Math.Sqrt(xState +yState);
			if(Math.Abs(dis) > DestroyDistance)
			{
				ParticleMake = true;
				GetBonus();
			}
	
		}
		if(CountTimerFlg)
		{
			// CountTIme starts at 0.5 in SetPos; movement begins only after it drops below zero,
			// and the effects switch on in that same frame.
			if(CountTIme < 0)
			{
			transform.position +=  MoveVec * Time.deltaTime * speed;
			}
			else
			{
				CountTIme -= Time.deltaTime;
				if(CountTIme < 0)
				{
					Efect[0].SetActive(true);
					Efect[1].SetActive(true);
					Efect[2].SetActive(true);
				}
			}
		}
	}

	void SetSpeed(float _speed)
	{
		speed = _speed;
	}

	void SetPos(int _pos)
	{
		switch(_pos)
		{
		// Horizontal lanes start at x -7 moving right at y 0 or 4; vertical lanes start at y -11
		// moving up at x -3, 0 or 3.
		case 0:
			transform.position = new Vector3(-7f,0,1f);
			transform.rotation = Quaternion.Euler(new Vector3(0,0,0));
			MoveVec = new Vector3(1f,0,0);
			DestroyDistance = 2;
			break;
		case 1:
			transform.rotation = Quaternion.Euler(new Vector3(0,0,0));
			transform.position = new Vector3(-7,4,1);
			MoveVec = new Vector3(1f,0,0);
			DestroyDistance = 2;
			break;
		case 2:
			transform.rotation = Quaternion.Euler(new Vector3(0,0,90));
			transform.position = new Vector3(-3,-11f,1);
			MoveVec = new Vector3(0,1f,0);
			DestroyDistance = 5;

			break;
		case 3:
			transform.rotation = Quaternion.Euler(new Vector3(0,0,90));
			transform.position = new Vector3(0,-11f,1);
			MoveVec = new Vector3(0,1f,0);
			DestroyDistance = 5;
			break;
		case 4:
			transform.rotation = Quaternion.Euler(new Vector3(0,0,90));
			transform.position = new Vector3(3,-11f,1);
			MoveVec = new Vector3(0,1f,0);
			DestroyDistance = 5;
			break;
		}
		// The countdown starts only here, so movement waits for the lane to be set.
		CountTimerFlg = true;
		CountTIme = 0.5f;
	}

	void OnTriggerEnter(Collider other) 
	{
		// Targets are matched by object name; setting GameOverFlg halts every script that checks
		// it.
		if(other.transform.name == "Character")
		{
			PlayerStatus.GameOverFlg = true;
			Debug.Log("Hit_Character");
		}
		else if(other.transform.name == "Bg")
		{
			// Only an attack that entered Bg scores when it leaves it.
			DestroyFlg = true;
		}
		else if(other.transform.name == "Special")
		{
			GetBonus();
		}
	}

	void GetScore()
	{
		// GageScript picks up this flag on its next Update and adds one gauge step.
		GageScript.GageUpFlg = true;
		PlayerStatus.score ++;
		// Exact matches make each score trophy requested only as the score reaches 30, 50 or 70.
		if(PlayerStatus.score == 70)
		{
			SceneController.Instance.GetTrofi(9);
		}
		else if(PlayerStatus.score == 50)
		{
			SceneController.Instance.GetTrofi(8);
		}		
		else if(PlayerStatus.score == 30)
		{
			SceneController.Instance.GetTrofi(7);
		}

		Destroy(gameObject);
	}

	void GetBonus()
	{
		Instantiate(GoodParticle,transform.position,Quaternion.identity);
		PlayerStatus.bonus ++;
		// 50 is checked alone, and 10, 20 and 30 in a chain, so each fires once as the count
		// passes it.
		if(PlayerStatus.bonus == 50)
		{
			SceneController.Instance.GetTrofi(17);
		}
		if(PlayerStatus.bonus == 30)
		{
			SceneController.Instance.GetTrofi(12);
		}
		else if(PlayerStatus.bonus == 20)
		{
			SceneController.Instance.GetTrofi(11);
		}		
		else if(PlayerStatus.bonus== 10)
		{
			SceneController.Instance.GetTrofi(10);
		}
		GetScore();
	}

	void OnTriggerExit(Collider other) 
	{
		if(other.transform.name == "Bg")
		{
			if(DestroyFlg)
			{
				GetScore();
			}
		}
		else if(other.transform.name == "Good")
		{
			GoodFlg = true;
			// With the collider off no further triggers fire, so only the distance check can
			// finish this attack.
			transform.collider.enabled = false;
			DestroyPosition = transform.position;
		}
	}
}
