using UnityEngine;

public class RotationEfectScript : MonoBehaviour 
{
	float RotationZ;
	public float speed;
	public GameObject Obj1;
	public GameObject Obj2;

	// Use this for initialization
	void Start () 
	{
		RotationZ = 0;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(PlayerStatus.GameOverFlg)
		{
			Destroy(gameObject);
		}
		RotationZ += Time.deltaTime * speed;
		if(RotationZ > 360.0f)
		{
			RotationZ -= 360.0f;
		}
		// Spins about the X axis. The wrap keeps the angle within 0 to 360 degrees.
		transform.localRotation = Quaternion.Euler(new Vector3(RotationZ,0,0));
	}
}
