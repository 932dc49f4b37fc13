/*
 * Moves the player sideways between three columns with iTween and dips it vertically through
 * MoveYObj, with one move per axis at a time. A request made while that axis is tweening is stored
 * and replayed by Update once the completion callback clears the flag. During any move the
 * character collider is off and the sword shown; CompleteMovex and CompleteMoveY turn the collider
 * back on only when the other axis is idle.
 */
using UnityEngine;

public class CharacterController : MonoBehaviour 
{
	bool movexflg;
	bool moveyflg;
	public GameObject MoveYObj;
	public GameObject Character;
	public GameObject Sword;
	public GameObject Special;

	int xPosition;
	public float speedX;
	public float speedY;

	int _movex;
	int _movey;
	// Use this for initialization
	void Start () 
	{
		Sword.SetActive(false);
		Character.collider.enabled = true;
		movexflg = false;
		moveyflg = false;
		xPosition = 0;
	}
	
	// Update is called once per frame
	void Update()
	{
		if(PlayerStatus.GameOverFlg)
		{
			// Stopping both tweens freezes the character where it is at game over.
			iTween.Stop(gameObject);
			iTween.Stop(MoveYObj);
			return;
		}

		if(!movexflg)
		{
			if(_movex != 0)
			{
				MoveX(_movex);
				_movex = 0;
			}
		}
		if(!moveyflg)
		{
			if(_movey != 0)
			{
				MoveY(_movey);
				_movey = 0;
			}
		}
	}

	public void moveLeft()
	{
		// xPosition stays in -1..1, giving local x of -3, 0 or 3.
		if(xPosition <= -1)return;
		MoveX(-1);
	}

	public void moveRight()
	{
		if(xPosition >= 1)return;
		MoveX(1);
	}

	void MoveX(int point)
	{
		if(!movexflg)
		{
			Character.collider.enabled = false;
			Sword.SetActive(true);
			xPosition += point;
			// xPosition is updated before the tween ends, so range checks in moveLeft/moveRight
			// see the target column.
			iTween.MoveTo(gameObject,iTween.Hash("x",(3*xPosition),"time",speedX,"islocal",true,"easetype",iTween.EaseType.linear,"oncomplete","CompleteMovex"));
		}
		else
		{
			// Only the latest queued request is kept; an earlier one is overwritten.
			_movex = point;
		}
		movexflg = true;
	}

	public void moveUp()
	{
		// MoveY targets y = -2*point, so up gives +2 and down gives -2.
		MoveY(-1);
	}

	public void moveDown()
	{
		MoveY(1);
	}

	public void moveReset()
	{
		_movex = 0;
		_movey = 0;
	}
		
	void MoveY(int point)
	{
		if(!moveyflg)
		{
			Character.collider.enabled = false;
			Sword.SetActive(true);
			iTween.MoveTo(MoveYObj,iTween.Hash("y",-2*point,"time",speedY,"islocal",true,"easetype",iTween.EaseType.linear,"oncomplete","MoveYReset","oncompletetarget",gameObject));
		}
		else
		{
			_movey = point;
		}
		moveyflg = true;

	}
	/// <summary>
	/// The return to y 0 takes another 0.2 s, and moveyflg stays set until it finishes, so queued
	/// vertical moves wait for it.
	/// </summary>
	void MoveYReset()
	{
		// The sword stays visible after a move only while the special gauge is in use.
		Sword.SetActive(GageScript.UsedGage);
		iTween.MoveTo(MoveYObj,iTween.Hash("y",0,"time",0.2f,"islocal",true,"easetype",iTween.EaseType.linear,"oncomplete","CompleteMoveY","oncompletetarget",gameObject));
	}

	void CompleteMovex()
	{
		// If a vertical move is still running the collider stays off, keeping the character
		// untouchable during any movement.
		Character.collider.enabled = !moveyflg;
		Sword.SetActive(GageScript.UsedGage);
		movexflg = false;
	}

	void CompleteMoveY()
	{
		Character.collider.enabled = !movexflg;
		moveyflg = false;
	}
}
