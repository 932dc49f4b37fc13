using UnityEngine;

public class ScroolObj : MonoBehaviour 
{
	public float speed;

	// Use this for initialization
	void Start () 
	{
		// Travel time is 5/speed, so speed 1 takes 5 seconds to reach y 12.
		iTween.MoveTo(gameObject,iTween.Hash("time",5/speed,"y",12,"islocal",true,"easetype",iTween.EaseType.linear,"oncomplete","destroyObj"));
	}
	
	// Update is called once per frame
	void Update () 
	{
	}

	void destroyObj()
	{
		Destroy(gameObject);
	}
}
