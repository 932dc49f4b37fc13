/*
 * While the pause panel is active it hides the score object and shows bonus and bullet counts
 * (score minus bonus); disabling it brings the score back.
 */
using UnityEngine;


public class PauseScript : MonoBehaviour 
{
	public TextMesh _BonusNum;
	public TextMesh _BulletNum;
	public GameObject ScoreObj;

	// Use this for initialization

	void OnEnable()
	{
		ScoreObj.SetActive(false);
		_BonusNum.text = PlayerStatus.bonus.ToString();
		_BulletNum.text = (PlayerStatus.score - PlayerStatus.bonus).ToString();
	}

	void OnDisable()
	{
		ScoreObj.SetActive(true);
	}
	void Update () 
	{
	}
}
