using UnityEngine;

/// <summary>
/// Look of a bullet that any plane may fire (the evade shots): it takes the element of the plane
/// and its bullet style, and grows with the skill level. It sits beside the Bullet it colours.
/// </summary>
public class Bullet3 : MonoBehaviour
{
	/// <summary>
	/// One model per element, in Elemental order; only the matching one is shown.
	/// </summary>
	public GameObject[] elementalObjs;

	public void SetElemental(Elemental elemental, int subType)
	{
		Bullet bullet = GetComponent<Bullet>();
		if (bullet != null)
		{
			bullet.elemental = elemental;
		}
		for (int i = 0; i < elementalObjs.Length; i++)
		{
			if (elementalObjs[i] != null)
			{
				elementalObjs[i].SetActive(i == (int)elemental);
			}
		}
	}

	/// <summary>
	/// Each level makes the bullet 10% bigger: level 2 gives 1.2.
	/// </summary>
	public void SetLevel(int level)
	{
		float scale = 1f + 0.1f * Mathf.Max(level, 0);
		transform.localScale = new Vector3(scale, scale, scale);
	}
}
