/*
 * Runs the in-game scene: resets the shared PlayerStatus values on start, sizes the gauge by
 * level, mirrors the score into on-screen text and shows the result panel once the game is over.
 * Each tap is raycast against named objects; a tap on anything else starts a swipe, and on release
 * the dominant axis of the drag picks a character move, while drags of 10 pixels or less clear
 * queued moves.
 */
using UnityEngine;
using System.Xml.Serialization;
using System;

public class GameMain : MonoBehaviour 
{
	public GameObject PauseObj;
	public GameObject PauseButton;
	public GageScript _Gage;
	public CharacterController _Character;
	bool moveflg;
	public TextMesh _Score;
	int ScoreNum;
	Vector3 TapPosition;

	public GameObject ResultObj;
	public TextMesh _BonusText;
	public TextMesh _BulletText;

	// Use this for initialization
	void Start () 
	{
		// PlayerNum counts play sessions; every threshold is checked on each start, so passed
		// trophies are requested again.
		PlayerStatus.PlayerNum ++;
		if(PlayerStatus.PlayerNum > 10)
		{
			SceneController.Instance.GetTrofi(13);
		}
		if(PlayerStatus.PlayerNum > 30)
		{
			SceneController.Instance.GetTrofi(14);
		}
		if(PlayerStatus.PlayerNum > 50)
		{
			SceneController.Instance.GetTrofi(15);
		}
		PlayerStatus.PauseFlg = false;
		PlayerStatus.ScoreTotal = 0;
		PlayerStatus.bonus = 0;
		PlayerStatus.GameOverFlg = false;
		ResultObj.SetActive(false);
		PauseObj.SetActive(false);
		PauseButton.SetActive(true);

		if(PlayerStatus.level == 0)
		{
			// Level 0 needs ten gauge steps to fill; other levels need five.
			_Gage.MaxGage = 10;
		}
		else
		{
			_Gage.MaxGage = 5;
		}

		SoundManager.Instance.PlayBGM((int)SoundManager.BgmIndex.game);
		ScoreNum = 0;
		_Score.text = "0";
		PlayerStatus.score = 0;
	}
	
	// Update is called once per frame
	void Update() 
	{
		// Activating ResultObj stops this branch from running again, so the panel is filled once:
		// bullets (score minus bonus) and bonus separately.
		if(!ResultObj.activeInHierarchy && PlayerStatus.GameOverFlg)
		{
			_BulletText.text = (PlayerStatus.score - PlayerStatus.bonus).ToString();
			_BonusText.text = PlayerStatus.bonus.ToString();
			ResultObj.SetActive(true);
		}
		// The text is rebuilt only when the score changed.
		if(ScoreNum != PlayerStatus.score)
		{
			ScoreNum = PlayerStatus.score;
			_Score.text = ScoreNum.ToString();
		}

		// Press and release come on separate frames; a swipe is only recorded when the ray hits
		// some collider that is not a named button.
		if(Input.GetMouseButtonDown(0))
		{
			moveflg =false;

			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;

			if(Physics.Raycast(ray,out hit))
			{
				if(hit.transform.name == "PauseButton")
				{
					PlayerStatus.PauseFlg = true;
					PauseObj.SetActive(true);
				}
				else if(hit.transform.name == "SpecialButton")
				{
					_Gage.usedGage();
				}
				else if(hit.transform.name == "back")
				{
					PlayerStatus.PauseFlg = false;
					PauseObj.SetActive(false);
				}
				else if(hit.transform.name == "title")
				{
					// "title" returns to scene 0, while "Result" moves on to scene 2.
					SceneController.Instance.ChangeScene(0);
					PauseObj.SetActive(true);
				}
				else if(hit.transform.name == "Result")
				{
					SceneController.Instance.ChangeScene(2);
				}
				else
				{
					moveflg =true;
					TapPosition = Input.mousePosition;
				}
			}
		}
		else if(Input.GetMouseButtonUp(0))
		{
			if(moveflg)
			{
				Vector3 TapEndPosition = Input.mousePosition;

				float Xstate = Math.Abs(TapPosition.x - TapEndPosition.x);
				float Ystate = Math.Abs(TapPosition.y - TapEndPosition.y);

				// Dragging from (100,100) to (130,90) gives X 30 and Y 10, so moveRight is called;
				// equal distances fall to the vertical branch.
				if(Xstate>Ystate)
				{
					if(Xstate>10f)
					{
						if(TapEndPosition.x > TapPosition.x)
						{
							_Character.moveRight();
						}
						else
						{
							_Character.moveLeft();
						}
					}
					else
					{
						_Character.moveReset();
					}

				}
				else
				{
					if(Ystate>10f)
					{
						// Screen y grows upward, so an upward drag calls moveUp.
						if(TapEndPosition.y > TapPosition.y)
						{
							_Character.moveUp();
						}
						else
						{
							_Character.moveDown();
						}
					}
					else
					{
						_Character.moveReset();
					}

				}
				moveflg=false;
			}

		}
		// The right arrow key raises the gauge one step directly, outside the pause check.
		if(Input.GetKeyDown(KeyCode.RightArrow))
		{
			_Gage.GageUp();
		}
	}
}
