using UnityEngine;

public class TrofiMessage : MonoBehaviour 
{
	public TextMesh Message;
	/// <summary>
	/// Removes the message once it has been shown for more than one second.
	/// </summary>
	float time;

	// Use this for initialization
	void Start () 
	{
		Message.text = GameTable.GameTrofiMessage[PlayerStatus.TrofiNumber];
	}
	
	// Update is called once per frame
	void Update () 
	{
		time += Time.deltaTime;
		if(time > 1.0f)
		{
			Destroy(gameObject);
		}
	}
}
