// A small working replacement for the iTween plug-in: each tween is a component on its object that moves
// its value evenly from start to end over "time" (default 1 s) after "delay", in the engine's frames.
// Every ease type runs linear.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear, spring, easeOutElastic, easeOutBack }

	Func<Vector3> get;
	Func<Vector3, Vector3> end;
	Action<Vector3> set;
	Vector3 from, to;
	bool begun;
	float start, time;

	public static Hashtable Hash(params object[] args)
	{
		var hash = new Hashtable(StringComparer.OrdinalIgnoreCase);
		for (int i = 0; i < args.Length; i += 2) hash[args[i]] = args[i + 1];
		return hash;
	}

	static float F(Hashtable h, string key, float otherwise) => h[key] == null ? otherwise : Convert.ToSingle(h[key]);

	//The value named by key where given whole, else the current one with "x", "y" and "z" put in.
	static Func<Vector3, Vector3> End(Hashtable h, string key) =>
		v => h[key] is Vector3 whole ? whole : new Vector3(F(h, "x", v.x), F(h, "y", v.y), F(h, "z", v.z));

	static void Add(GameObject g, Hashtable h, Func<Vector3> get, Action<Vector3> set, Func<Vector3, Vector3> end, bool back)
	{
		var t = g.AddComponent<iTween>();
		t.get = get; t.set = set; t.end = end;
		t.start = Time.time + F(h, "delay", 0);
		t.time = F(h, "time", 1);
		if (back) { t.to = get(); t.from = end(t.to); set(t.from); t.begun = true; }
	}

	void Update()
	{
		if (Time.time < start) return;
		if (!begun) { from = get(); to = end(from); begun = true; }
		float part = Math.Min(1, (Time.time - start) / time);
		set(Vector3.Lerp(from, to, part));
		if (part >= 1) enabled = false;
	}

	static void Move(GameObject g, Hashtable h, bool back) =>
		Add(g, h, () => g.transform.localPosition, v => g.transform.localPosition = v, End(h, "position"), back);
	static void Scale(GameObject g, Hashtable h, bool back) =>
		Add(g, h, () => g.transform.localScale, v => g.transform.localScale = v, End(h, "scale"), back);

	public static void MoveTo(GameObject g, Hashtable h) => Move(g, h, false);
	public static void MoveFrom(GameObject g, Hashtable h) => Move(g, h, true);
	public static void ScaleTo(GameObject g, Hashtable h) => Scale(g, h, false);
	public static void ScaleFrom(GameObject g, Hashtable h) => Scale(g, h, true);

	public static void RotateTo(GameObject g, Hashtable h) =>
		Add(g, h, () => g.transform.localRotation.eulerAngles, v => g.transform.localRotation = Quaternion.Euler(v.x, v.y, v.z), End(h, "rotation"), false);

	//Sends "onupdate" with the current value to "onupdatetarget" each frame.
	public static void ValueTo(GameObject g, Hashtable h) =>
		Add(g, h, () => new Vector3(F(h, "from", 0), 0, 0), v => ((GameObject)h["onupdatetarget"]).SendMessage((string)h["onupdate"], v.x),
			v => new Vector3(F(h, "to", 0), 0, 0), false);
}
