// Stand-in for iTween, the tween library: moves or scales a transform in a straight line over game
// time, after its delay, and ends exactly on the target. A tween is a component of the object it
// moves, so Stop and Destroy end it; a new tween of the same kind replaces the old one.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	bool scale, running;
	Vector3 from, to;
	float time, delay, elapsed;

	/// <summary>Nothing to prepare here.</summary>
	public static void Init(GameObject target) { }

	public static Hashtable Hash(params object[] args)
	{
		var hash = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) hash[args[i]] = args[i + 1];
		return hash;
	}

	public static void MoveTo(GameObject target, Vector3 position, float time) => MoveTo(target, Hash("position", position, "time", time));
	public static void MoveTo(GameObject target, Hashtable args) => Add(target, false, (Vector3)args["position"], args);
	public static void ScaleTo(GameObject target, Hashtable args) => Add(target, true, (Vector3)args["scale"], args);

	public static void Stop(GameObject target)
	{
		foreach (var tween in target.components.OfType<iTween>().ToList()) tween.End();
	}

	static void Add(GameObject target, bool scale, Vector3 to, Hashtable args)
	{
		foreach (var old in target.components.OfType<iTween>().Where(t => t.scale == scale).ToList()) old.End();
		var tween = target.AddComponent<iTween>();
		tween.scale = scale;
		tween.to = to;
		tween.time = Convert.ToSingle(args["time"]);
		tween.delay = args.ContainsKey("delay") ? Convert.ToSingle(args["delay"]) : 0;
	}

	void End()
	{
		enabled = false;
		Destroy(this);
	}

	void Update()
	{
		elapsed += Engine.FrameTime;
		if (elapsed < delay) return;
		if (!running)
		{
			running = true;
			from = scale ? transform.localScale : transform.position;
		}
		float t = time > 0 ? Math.Min(1, (elapsed - delay) / time) : 1;
		Vector3 value = t < 1 ? from + (to - from) * t : to;
		if (scale) transform.localScale = value;
		else transform.position = value;
		if (t >= 1) End();
	}
}
