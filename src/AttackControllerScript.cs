/*
 * Spawns attack waves on a timer and raises their difficulty as play goes on. Each time countTimer
 * passes SpawnTime one wave is counted, and after Level+1 waves the spawn interval shrinks and
 * AttackSpeed rises by one. A wave holds one attack on level 0 and two on other levels, each in a
 * distinct lane 0–4 with a red warning ray drawn over that lane.
 */
using UnityEngine;

public class AttackControllerScript : MonoBehaviour 
{
	public GameObject AttackObj;
	public GameObject RedRay;
	public float SpawnTime;
	public float AttackSpeed;
	float countTimer;
	int Position;

	public int Level;
	int LevelCount;

	// Use this for initialization
	void Start () 
	{
		// Starting at SpawnTime means the very first unpaused frame already exceeds it, so a wave
		// spawns at once.
		countTimer = SpawnTime;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(PlayerStatus.GameOverFlg || PlayerStatus.PauseFlg){return;}
		countTimer += Time.deltaTime;
		if(countTimer > SpawnTime)
		{

			LevelCount ++;
			// With Level 2, LevelCount reaches 3 on the third wave, so difficulty tightens every
			// Level+1 waves.
			if(Level < LevelCount)
			{
				LevelCount = 0;
				// From just above 0.5 one more step leaves about 0.2, after which the interval
				// stops shrinking.
				if(SpawnTime > 0.5f)
				{
					SpawnTime -= 0.3f;
				}
				AttackSpeed ++;
			}

			countTimer = 0;

			int count = 0;
			int firstPosition = 0;
			if(PlayerStatus.level == 0)
			{
				count = 1;
			}
			else
			{
				count = 2;
			}

			for(int i=0;i<count;i++)
			{
				Position = Random.Range(0,5);
				if(i == 1)
				{
					// The second lane is redrawn until it differs from the first, so two attacks
					// never share a lane.
					while(true)
					{
						if(firstPosition != Position){break;}
						Position = Random.Range(0,5);
					}
				}
				else
				{
					firstPosition = Position;
				}
				GameObject MakeAttackObj = Instantiate(AttackObj) as GameObject;
				// Speed is sent before position, because SetPos on the attack starts its launch
				// countdown.
				MakeAttackObj.SendMessage("SetSpeed",AttackSpeed);
				MakeAttackObj.SendMessage("SetPos",Position);
				MakeAttackObj.transform.parent = transform;

				GameObject MakeLayObj = Instantiate(RedRay) as GameObject;
				// Lanes 0 and 1 are horizontal rays at y 0.5 and 3.5; lanes 2–4 are vertical rays
				// at x -3, 0 and 3 (3*(Position-3)), turned 90 degrees.
				if(Position < 2)
				{
					MakeLayObj.transform.position = new Vector3(0,0.5f+3*Position,0);
					MakeLayObj.transform.localRotation = Quaternion.Euler(Vector3.zero);
				}
				else
				{
					MakeLayObj.transform.position = new Vector3(3*(Position-3),0,0);
					MakeLayObj.transform.localRotation = Quaternion.Euler(new Vector3(0,0,90));
				}
			}
		}
	}
}
