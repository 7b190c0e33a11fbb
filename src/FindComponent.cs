/*
 * Refresh clears collidersList, then walks this object and all its descendants depth-first,
 * parents before children, adding each WheelCollider it finds; it then prints the first entry.
 */
using UnityEngine;
using System.Collections.Generic;

public class FindComponent : MonoBehaviour
{
	public List<WheelCollider> collidersList;

	public void Refresh()
	{
		FindObjects();
	}

	void FindObjects()
	{
		collidersList.Clear();
		RecursionFind(this, gameObject);
		print(collidersList[0]);
	}

	void RecursionFind(FindComponent findComponent, GameObject obj)
	{
		if(obj)
		{
			if (obj.GetComponent<WheelCollider>())
			{
				collidersList.Add(obj.GetComponent<WheelCollider>());
			}

			for (int i = 0; i < obj.transform.childCount; i++)
			{
				Transform childObject = obj.transform.GetChild(i);

				if (childObject.gameObject)
				{
					RecursionFind(findComponent, childObject.gameObject);
				}
			}
		}
	}
}
