using UnityEngine;

public class ScroolBgScript : MonoBehaviour 
{
	public GameObject _Rock;
	public float time;
	float count;

	// Use this for initialization
	void Start () 
	{
		count = time;
	}
	
	// Update is called once per frame
	void Update () 
	{
		count += Time.deltaTime;
		if(count > time)
		{
			count = 0;
			GameObject MakeRock = Instantiate(_Rock) as GameObject;
			MakeRock.transform.parent = transform.parent;
			// Range(0,2) returns 0 or 1, so each rock appears at x -6 or 6, starting at y -12.
			MakeRock.transform.localPosition = new Vector3(-6 + UnityEngine.Random.Range(0,2)*12,-12,3);
		}
	}
}
