// Stand-in for iTween, not iTween itself: ValueTo with "from", "to", "time" and "onUpdate", run in the
// engine's frames as a component on the target.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	float from, to, time, elapsed;
	string onUpdate;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable hash = new Hashtable();
		for (int i = 0; i < args.Length; i += 2)
		{
			hash[args[i]] = args[i + 1];
		}
		return hash;
	}

	/// <summary>Every frame for "time" seconds, sends "onUpdate" to the target with the value moved from "from" towards "to".</summary>
	public static void ValueTo(GameObject target, Hashtable args)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.from = Convert.ToSingle(args["from"]);
		tween.to = Convert.ToSingle(args["to"]);
		tween.time = Convert.ToSingle(args["time"]);
		tween.onUpdate = (string)args["onUpdate"];
	}

	void Update()
	{
		elapsed += Time.deltaTime;
		bool done = elapsed >= time;
		gameObject.SendMessage(onUpdate, done ? to : from + (to - from) * elapsed / time);
		if (done)
		{
			enabled = false;
		}
	}
}
