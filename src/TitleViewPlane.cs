/*
 * Flies a random player model toward the camera along local z, over and over. Start waits delay
 * seconds, creates one of models 0–399 under this transform, and turns on objs. It then mounts a
 * prop under each child whose name contains both "PROP" and "ready", and places the plane. Update
 * moves the plane vel units per second toward -z and places it again once it passes -3.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TitleViewPlane : MonoBehaviour
{
	public GameObject[] objs;

	public float delay = 1;
	public float vel = 5;

	IEnumerator Start()
	{
		yield return new WaitForSeconds(delay);
		
		// With int bounds, Random.Range excludes the maximum, so idx runs from 0 to 399.
		int idx = Random.Range(0, 400);
		
		Object asset = ResourceManager.Instance.LoadPlayerModelDirect(idx);
		GameObject obj = (GameObject)Instantiate(asset);

		obj.transform.parent = transform;
		obj.transform.localPosition  = Vector3.zero;
		obj.transform.localScale  = Vector3.one;
		
		
		obj.layer = gameObject.layer;
		
		for(int j = 0; j < this.objs.Length; ++j)
		{
			objs[j].SetActive(true);
		}
		
		List<Transform> Props = new List<Transform>();
		for(int j = 0; j < obj.transform.childCount; ++j)
		{
			Transform child = obj.transform.GetChild(j);
			if(child.name.Contains("PROP") && child.name.Contains("ready"))
			{
				Props.Add(child);
			}
		}
		
		float scale = 1.5f;
		// The prop scale is 1.5 on a single mount and 0.8 when there are several.
		if(Props.Count > 1)
			scale = 0.8f;
		
		for(int j = 0; j < Props.Count; ++j)
		{
			GameObject dummy = new GameObject();
			dummy.name = "Prop";
			dummy.transform.parent = Props[j];
			dummy.transform.localPosition = Vector3.zero;
			dummy.transform.localRotation = Quaternion.Euler(new Vector3(100,0,0));
			dummy.transform.localScale = new Vector3(scale,scale,scale);


			// If the global data has not loaded yet, the prop is attached later by a
			// load-completed handler that captures this dummy.
			if (GlobalVariables.Instance.IsLoaded)
			{
				Transform propTm = GlobalVariables.Instance.Prop();
				Transform prop = Instantiate(propTm) as Transform;

				prop.transform.parent = dummy.transform;
				prop.transform.localPosition = Vector3.zero;
				prop.gameObject.layer = gameObject.layer;

			}
			else
			{
				GlobalVariables.Instance.AddLoadCompletedHandler(() =>
				{
					Transform propTm = GlobalVariables.Instance.Prop();
					Transform prop = Instantiate(propTm) as Transform;
					
					prop.transform.parent = dummy.transform;
					prop.transform.localPosition = Vector3.zero;
					prop.gameObject.layer = gameObject.layer;
				});
			}
		}
		Init();
	}
	
	void Init()
	{
		// Restart point: z is 25, x is random in [-1.5, 1.5] and y is random in [-0.3, 0]. At vel
		// 5, the trip to z -3 takes about 5.6 s.
		float z = 25;
		float x = Random.Range(-1.5f, 1.5f);
		float y = Random.Range(-0.3f, 0f);
		
		transform.localPosition = new Vector3(x,y,z);
	}
	
	void Update()
	{
		Vector3 pos = transform.localPosition;
		pos.z -= vel*Time.deltaTime;
		transform.localPosition = pos;
		
		if(pos.z < -3)
		{
			Init();
		}
		
	}
}
