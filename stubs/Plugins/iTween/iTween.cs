// Stand-in for iTween: tweens take effect at once (a shake ends where it began; a move ends at its position).
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public static Hashtable Hash(params object[] args)
	{
		Hashtable table = new Hashtable(args.Length / 2);
		for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
		return table;
	}

	public static void ShakePosition(GameObject target, Hashtable args) { }

	public static void MoveTo(GameObject target, Hashtable args)
	{
		if (target != null && args["position"] is Vector3) target.transform.position = (Vector3)args["position"];
	}

	public static void Stop(GameObject target) { }
}
