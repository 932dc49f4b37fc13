/*
 * Warning ray that plays a caution sound, fades in to MaxAlpha over time seconds, holds for
 * destoryTime seconds, then plays the incoming-attack sound and destroys itself.
 */
using UnityEngine;

public class RedRayScript : MonoBehaviour 
{
	public float time;
	float alpha;
	public float destoryTime;
	public float MaxAlpha;


	// Use this for initialization
	void Start () 
	{
		SoundManager.Instance.PlaySE((int)SoundManager.SeIndex.Caution);
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(alpha < MaxAlpha)
		{
			// Each frame adds deltaTime/time of MaxAlpha, so with time 0.5 full strength comes
			// after about half a second.
			alpha = alpha + Time.deltaTime/time * MaxAlpha;
			SpriteRenderer ray = GetComponent<SpriteRenderer>();
			ray.color = new Color(ray.color.r,ray.color.g,ray.color.b,alpha);
		}
		else
		{
			destoryTime -=Time.deltaTime;
			if(destoryTime <= 0)
			{
				SoundManager.Instance.PlaySE((int)SoundManager.SeIndex.AttackComming);
				Destroy(gameObject);
			}
		}
	}
}
