using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A star pulled by the magnet, with its local position before the pull so the road can put it back.
/// </summary>
public class Star
{
	public GameObject star;
	public Vector3 vector;
}

/// <summary>
/// The magnet buf, on the car: while it is on, every active star within Radius joins the pulled
/// stars once and moves toward the car each frame; CollectionRoads puts them back on the next road.
/// </summary>
public class Magnite : MonoBehaviour
{
	public static bool IsStarted;

	public static List<GameObject> starts = new List<GameObject>();

	public static List<Star> starts1 = new List<Star>();

	public float Radius = 4f;

	private float speed = 20f;

	public static void StartMagnite()
	{
		IsStarted = true;
	}

	public static void StopMagnite()
	{
		IsStarted = false;
	}

	void Update()
	{
		if (IsStarted && Coll.IsPlayingGame)
		{
			foreach (StarGroup group in CollectionRoads.startsmini)
			{
				if (!group.stargroup.activeInHierarchy)
				{
					continue;
				}
				for (int i = 0; i < group.stargroup.transform.childCount; i++)
				{
					GameObject s = group.stargroup.transform.GetChild(i).gameObject;
					if (s.activeSelf && !starts.Contains(s) && Vector3.Distance(s.transform.position, transform.position) <= Radius)
					{
						starts.Add(s);
						starts1.Add(new Star { star = s, vector = s.transform.localPosition });
					}
				}
			}
			foreach (GameObject s in starts)
			{
				s.transform.position = Vector3.MoveTowards(s.transform.position, transform.position, speed * Time.deltaTime);
			}
		}
	}
}
