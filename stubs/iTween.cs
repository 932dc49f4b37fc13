// Stand-in for the iTween tween library: MoveTo moves the named axes ("x", "y") linearly over "time"
// seconds, then sends "oncomplete" to "oncompletetarget" with "oncompleteparams"; Stop drops a target's
// tweens without completing them.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear }

	Hashtable args;
	Vector3 from;
	float elapsed;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable hash = new Hashtable();
		for(int i=0;i<args.Length;i+=2)
		{
			hash[args[i]] = args[i+1];
		}
		return hash;
	}

	public static void MoveTo(GameObject target, Hashtable args)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.args = args;
		tween.from = tween.Local ? target.transform.localPosition : target.transform.position;
	}

	public static void Stop(GameObject target)
	{
		iTween tween;
		while((tween = target.GetComponent<iTween>()) != null)
		{
			Destroy(tween);
		}
	}

	bool Local { get { return Equals(args["islocal"], true); } }

	void Update()
	{
		elapsed += Time.deltaTime;
		float part = Math.Min(elapsed / Convert.ToSingle(args["time"]), 1);
		Vector3 position = Local ? transform.localPosition : transform.position;
		if(args.ContainsKey("x")) position.x = from.x + (Convert.ToSingle(args["x"]) - from.x) * part;
		if(args.ContainsKey("y")) position.y = from.y + (Convert.ToSingle(args["y"]) - from.y) * part;
		if(Local) transform.localPosition = position;
		else transform.position = position;
		if(part < 1) return;
		Destroy(this);
		if(args.ContainsKey("oncomplete"))
		{
			((GameObject)args["oncompletetarget"] ?? gameObject).SendMessage((string)args["oncomplete"], args["oncompleteparams"]);
		}
	}
}
