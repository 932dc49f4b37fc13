/*
 * Title screen: slides the logo in, plays title music and handles taps on named objects. "Start"
 * slides the shown panel out left and the other in from the right, switching between the main and
 * mode panels, with TapFlg blocking taps until the slide ends. Mode buttons set PlayerStatus.level
 * and load scene 1; the help panel closes on its background or when PlayerStatus.HelpFlg is
 * cleared.
 */
using UnityEngine;

public class Title : MonoBehaviour 
{
	public GameObject MainOnj;
	public GameObject ModeObj;
	int mode;
	bool TapFlg;
	public GameObject TitleLogo;

	AppCCloud appCCloud;
	public GameObject Help;
	bool helpFlg;

	// Use this for initialization
	void Start () 
	{
		Help.SetActive(false);
		// The ad client is created once here and later opened by the "Games" button.
		appCCloud = new AppCCloud ().SetMK_iOS("YOUR_APPC_MEDIA_KEY").Start ();
		TitleLogo.transform.localPosition = new Vector3(0,10.5f,0);
		iTween.MoveTo(TitleLogo,iTween.Hash("y",8.5f,"time",0.5f,"islocal",true,"easetype",iTween.EaseType.linear));

		SoundManager.Instance.PlayBGM((int)SoundManager.BgmIndex.title);
	}
	
	// Update is called once per frame
	void Update () 
	{
		// helpFlg tracks that this screen opened help, so a cleared PlayerStatus.HelpFlg closes
		// the panel.
		if(helpFlg && !PlayerStatus.HelpFlg)
		{
			helpFlg = false;
			Help.SetActive(false);
			PlayerStatus.HelpFlg = false;
		}
		// While TapFlg is set every tap is ignored, not only "Start".
		if(Input.GetMouseButtonDown( 0 ) && !TapFlg)
		{
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;
			
			if(Physics.Raycast(ray,out hit))
			{
				SoundManager.Instance.PlaySE((int)SoundManager.SeIndex.DecideButton);
				if(hit.transform.name == "Start")
				{
					SoundManager.Instance.PlaySE((int)SoundManager.SeIndex.GameStart);
					TapFlg = true;
					if(mode == 0)
					{
						TapFlg = true;
						// After leaving to x -11, SetObj is called on this object with the
						// incoming panel as its parameter.
						iTween.MoveTo(MainOnj,iTween.Hash("x",-11,"time",0.2f,"easetype",iTween.EaseType.linear, "islocal",true,"oncompletetarget",gameObject,"oncomplete","SetObj","oncompleteparams",ModeObj));
						// mode records the shown panel: 0 for main, 1 for mode.
						mode = 1;
					}
					else
					{
						iTween.MoveTo(ModeObj,iTween.Hash("x",-11,"time",0.2f,"easetype",iTween.EaseType.linear, "islocal",true,"oncompletetarget",gameObject,"oncomplete","SetObj","oncompleteparams",MainOnj));
						mode = 0;
					}
				}
				else if(hit.transform.name == "Ranking")
				{
					SceneController.Instance.LogIn(1);
				}
				else if(hit.transform.name == "Normal")
				{
					SceneController.Instance.GetTrofi(0);
					// Level 0 is Normal and 1 Extra; the game and result scenes read it for gauge
					// size, spawn count and best score slot.
					PlayerStatus.level = 0;
					SceneController.Instance.ChangeScene(1);
				}
				else if(hit.transform.name == "Extra")
				{
					SceneController.Instance.GetTrofi(1);
					PlayerStatus.level = 1;
					SceneController.Instance.ChangeScene(1);
				}
				else if(hit.transform.name == "Help")
				{
					SceneController.Instance.GetTrofi(2);
					Help.SetActive(true);
					helpFlg = true;
					PlayerStatus.HelpFlg = true;
				}
				else if(hit.transform.name == "Helpbg")
				{
					Help.SetActive(false);
					helpFlg = false;
					PlayerStatus.HelpFlg = false;
				}
				else if(hit.transform.name == "Achive")
				{
					SceneController.Instance.ChangeScene(4);
				}
				else if(hit.transform.name == "Games")
				{
					appCCloud.Ad.OpenAdView ();
					SceneController.Instance.GetTrofi(18);
				}
			}
		}
	}
	void SetObj(GameObject SetObj)
	{
		// The incoming panel starts at x 11 off the right edge and slides to 0, so a whole swap
		// takes 0.4 s.
		SetObj.transform.localPosition = new Vector3(11,0,0);
		iTween.MoveTo(SetObj,iTween.Hash("x",0,"time",0.2f,"easetype",iTween.EaseType.linear,"islocal",true,"oncompletetarget",gameObject,"oncomplete","CompleteAnimation"));
	}

	void CompleteAnimation()
	{
		// Taps are accepted again only after the second slide ends.
		TapFlg = false;
	}
}
