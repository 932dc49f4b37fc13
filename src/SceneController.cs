using UnityEngine;

/// <summary>
/// Changes scenes, unlocks trophies and signs in to the leaderboards. It lasts across scenes.
/// </summary>
public class SceneController : MonoBehaviour 
{
	public static SceneController Instance;
	public GameObject TrofiMessageObj;

	void Awake()
	{
		Instance = this;
		DontDestroyOnLoad(gameObject);
		// GameoverScript saves each level's best under its key; it is read back here once a run.
		for(int i=0;i<GameTable.GameScore.Length;i++)
		{
			PlayerStatus.bestScore[i] = PlayerPrefs.GetInt(GameTable.GameScore[i]);
		}
	}

	public void ChangeScene(int level)
	{
		Application.LoadLevel(level);
	}

	/// <summary>
	/// Unlocks a trophy the first time only, and shows its message above the scenes.
	/// </summary>
	public void GetTrofi(int number)
	{
		string key = "Trofi" + number;
		if(PlayerPrefs.GetInt(key) == 1){return;}
		PlayerPrefs.SetInt(key,1);
		PlayerStatus.TrofiNumber = number;
		GameObject message = Instantiate(TrofiMessageObj) as GameObject;
		message.transform.parent = transform;
	}

	public void LogIn(int level)
	{
		Social.localUser.Authenticate(success => 
		{
			if(success)
			{
				Social.ShowLeaderboardUI();
			}
		});
	}
}
