/*
 * Keeps the object holding this component alive across scene loads.
 */
using UnityEngine;

public class Permanent : MonoBehaviour
{
	void Awake()
	{
		DontDestroyOnLoad(gameObject);
	}
}
