/*
 * Fills the background with randomly placed copies of its first child, then destroys that child so
 * only the copies remain. Start runs once, so the star field is laid out when the object first
 * becomes active.
 */
using System;
using UnityEngine;

public class BGRedStarCreater : MonoBehaviour
{
	public int minNum = 10;

	public int maxNum = 15;

	public BGRedStarCreater()
	{
	}

	private void Start()
	{
		UnityEngine.GameObject template = base.transform.GetChild(0).gameObject;
		float alpha = 0f;
		float scale = 0f;
		// Unity's integer Random.Range excludes the upper bound, so the defaults give 10 to 14
		// stars.
		int count = UnityEngine.Random.Range(this.minNum, this.maxNum);
		for (int i = 0; i < count; i++)
		{
			UnityEngine.GameObject star = UnityEngine.Object.Instantiate<UnityEngine.GameObject>(template);
			float x;
			float y;
			while (true)
			{
				x = UnityEngine.Random.Range(-6f, 6f);
				y = UnityEngine.Random.Range(-3f, 3f);
				// A point with |x| or |y| under 1 is drawn again, which keeps a cross-shaped band
				// along both axes free of stars: (0.5, 2) is rejected, (1.5, -2) is kept.
				if ((x >= 1f || x <= -1f) && (y >= 1f || y <= -1f))
				{
					break;
				}
			}
			Vector3 position = new Vector3(x, y, 0f);
			star.transform.localPosition = position;
			alpha = 1f;
			star.GetComponent<SpriteRenderer>().color = new UnityEngine.Color(1f, 1f, 1f, alpha);
			scale = UnityEngine.Random.Range(0.1f, 0.5f);
			star.transform.localScale = new Vector3(scale, scale, 1f);
			star.transform.parent = base.gameObject.transform;
		}
		UnityEngine.Object.Destroy(template);
	}
}
