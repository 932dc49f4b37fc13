/*
 * Results scene: computes the total score and, on a new best for the current level, grants score
 * trophies, saves it to PlayerPrefs and reports it to the leaderboard before showing best and
 * current totals. Taps go to the title, retry, open a games listing, or start a share, where the
 * old screenshot is deleted, a new one captured and Update posts once the file exists.
 */
using UnityEngine;

public class GameoverScript : MonoBehaviour 
{
	public GameObject TitleLogo;
	public TextMesh BestScore;
	public TextMesh Score;
	public GameObject newRecord;
	private GameFeatUnity _gamefeat;
	private string imagePath;
	private bool tweetFlg;

	void Awake()
	{
		_gamefeat = new GameFeatUnity();
		// This path must match the name passed to CaptureScreenshot so the share can find the
		// image.
		imagePath = Application.persistentDataPath + "/image.png";
	}

	// Use this for initialization
	void Start () 
	{
		// Range(0,5) yields 0–4 and only 4 passes, so callAid runs on about one visit in five.
		if(UnityEngine.Random.Range(0,5) > 3)
		{
			AidManager.Instance.callAid();
		}

		// Score 30, bonus 5 and BonusLate 20 give 3000 + 100 = 3100.
		PlayerStatus.ScoreTotal = PlayerStatus.score * 100 + PlayerStatus.bonus * PlayerStatus.BonusLate;
		newRecord.SetActive(false);
		// Trophies are only checked with a new best, and every threshold passed is requested.
		if(PlayerStatus.bestScore[PlayerStatus.level] < PlayerStatus.ScoreTotal)
		{
			if(PlayerStatus.ScoreTotal>5000)
			{
				SceneController.Instance.GetTrofi(4);
			}
			if(PlayerStatus.ScoreTotal>10000)
			{
				SceneController.Instance.GetTrofi(5);
			}
			if(PlayerStatus.ScoreTotal>15000)
			{
				SceneController.Instance.GetTrofi(6);
			}
			if(PlayerStatus.ScoreTotal>20000)
			{
				SceneController.Instance.GetTrofi(16);
			}
			PlayerStatus.bestScore[PlayerStatus.level] = PlayerStatus.ScoreTotal;
			newRecord.SetActive(true);
			// The best is saved under the level's GameScore key and sent to that level's ranking
			// id; the report result is ignored.
			PlayerPrefs.SetInt(GameTable.GameScore[PlayerStatus.level],PlayerStatus.ScoreTotal);
			Social.ReportScore(PlayerStatus.bestScore[PlayerStatus.level], GameTable.RankingId[PlayerStatus.level], success => {
			});
		}
		
		BestScore.text = PlayerStatus.bestScore[PlayerStatus.level].ToString();
		Score.text = PlayerStatus.ScoreTotal.ToString();
		
		TitleLogo.transform.localPosition = new Vector3(0,10.5f,0);
		iTween.MoveTo(TitleLogo,iTween.Hash("y",8.5f,"time",0.5f,"islocal",true,"easetype",iTween.EaseType.linear));
	
		SoundManager.Instance.PlayBGM((int)SoundManager.BgmIndex.result);
	}
	
	// Update is called once per frame
	void Update () 
	{
		// The screenshot is written at the end of the frame, so the post waits for the new file.
		if(tweetFlg && System.IO.File.Exists(imagePath))
		{
			// Clearing the flag first makes each tap post only once.
			tweetFlg = false;
			// The message text follows the system language; both versions carry the total score.
			if(Application.systemLanguage.ToString() == "Japanese")
			{
				SocialConector.PostMessage(SocialConector.ServiceType.Twitter,
				                           "#EscapeBullet " + PlayerStatus.ScoreTotal +"スコアを獲得しました。",
				                           "https://play.google.com/store/apps/details?id=jp.ellanix.EscapeBullet",imagePath);
				
			}
			else
			{
				SocialConector.PostMessage(SocialConector.ServiceType.Twitter,
				                           PlayerStatus.ScoreTotal.ToString() + "scores were recorded by the [#EscapeBullet]",
				                           "https://play.google.com/store/apps/details?id=jp.ellanix.EscapeBullet",imagePath);
				
			}
		}
		if(Input.GetMouseButtonDown(0))
		{
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;

			if(Physics.Raycast(ray,out hit))
			{
				// The button sound plays for any hit, not only named buttons.
				SoundManager.Instance.PlaySE((int)SoundManager.SeIndex.DecideButton);
				if(hit.transform.name == "Title")
				{
					SceneController.Instance.ChangeScene(0);
				}
				else if(hit.transform.name == "Retry")
				{
					SceneController.Instance.ChangeScene(1);
				}
				else if(hit.transform.name == "tweet")
				{
					// Removing the last share's image stops Update from posting a stale
					// screenshot.
					System.IO.File.Delete(imagePath);
					Application.CaptureScreenshot(@"image.png");
					tweetFlg = true;
				}
				else if(hit.transform.name == "Games")
				{
					_gamefeat.loadGF();
				}
			}
		}
	}
}
