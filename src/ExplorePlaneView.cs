/*
 * Drives the 3D plane preview. SetNight tints the ground, and Show loads a card's plane model
 * asynchronously, mounts it under PlaneParent and attaches propeller, engine smoke and gun effects
 * to named child transforms. It then starts PlayAnim, which moves PlaneParent with a simple
 * accelerated motion so the plane rolls back and climbs away, turning to face its velocity.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ExplorePlaneView : MonoBehaviour {
	public Transform					PlaneParent;
	public Renderer						GroundRenderer;
	
	private GameObject					modelObj;
	

	public void SetNight(bool isNight) {
		if(isNight == true) {
			// Night darkens the ground material to 38% gray; day restores white.
			GroundRenderer.material.color = new Color(0.38f, 0.38f, 0.38f);
		} else {
			GroundRenderer.material.color = Color.white;
		}
	}
	
	public void Show(int idx) {
		// The first callback runs once the model has loaded; the second callback is empty, so a
		// failed load shows nothing.
		ResourceManager.Instance.LoadPlayerModel(idx,
											(Object model)=>{
		                                    	GameObject modelObj2 = (GameObject)GameObject.Instantiate(model);
		                                    	modelObj2.transform.parent = PlaneParent;
												modelObj2.transform.localPosition = Vector3.zero;
												modelObj2.transform.localScale = Vector3.one;
												modelObj2.transform.localRotation = Quaternion.Euler(new Vector3(-90f,180f,0f));
												modelObj2.layer = LayerMask.NameToLayer("PlaneModel");
												// The true flag includes inactive children, so every
												// part of the model is put on the PlaneModel layer.
												foreach (Transform t in modelObj2.GetComponentsInChildren<Transform>(true))
													t.gameObject.layer = modelObj2.layer;
		                                    	modelObj = modelObj2;
												
												List<Transform> listPROP        = new List<Transform>();
		                                    	List<Transform> listEff_ignition  = new List<Transform>();
												List<Transform> listSubGunFire    = new List<Transform>();
		
												// Only direct children are scanned; anchor points
												// nested deeper are not found. The name tests run in
												// order, so a child matching the propeller test is
												// never also treated as smoke or gun.
												for (int i = 0; i < modelObj2.transform.childCount; i++)
												{
													Transform oj = modelObj2.transform.GetChild(i);
		
													if (oj.name.Contains("PROP") && oj.name.Contains("ready"))
														listPROP.Add(oj);
		
													else if(oj.name.Contains("eff_ignition"))
														listEff_ignition.Add(oj);
		
													else if(oj.name.Contains("SubGun01") || oj.name.Contains("SubGun02"))
														listSubGunFire.Add(oj);	
		
												}
		
												// Prop
		
												float propScale = 1.5f;
		
												// One propeller uses scale 1.5; two or more each use
												// the smaller 0.9.
												if (listPROP.Count > 1) propScale = 0.9f;
		
												for(int i = 0; i< listPROP.Count;i++)
												{
													// A holder object rotated 90° on X carries the
													// scale, and the effect sits at its origin.
													GameObject oj = new GameObject();
													oj.name = "Prop";
													oj.transform.parent = listPROP[i];
													oj.transform.localPosition = Vector3.zero;
													oj.transform.localRotation = Quaternion.Euler(new Vector3(90f, 0f, 0f));
													oj.transform.localScale = new Vector3(propScale, propScale, propScale);
													Transform fx = Instantiate(GlobalVariables.Instance.Prop()) as Transform;
													fx.parent = oj.transform;
													fx.localPosition = Vector3.zero;
													// Effects are attached after the recursive layer
													// pass above, so each effect's own layer is set
													// here.
													fx.gameObject.layer = LayerMask.NameToLayer("PlaneModel");
													fx.animation.clip.frameRate = 60;
												}
		
												// PlaneSmoke
												for(int i = 0; i< listEff_ignition.Count;i++)
												{
													
													Transform fx = Instantiate(GlobalVariables.Instance.PlaneSmoke()) as Transform;
													fx.parent = listEff_ignition[i];
													fx.localPosition = Vector3.zero;
													fx.gameObject.layer = LayerMask.NameToLayer("PlaneModel");
												}
		
												// PlaneBullet
												for(int i = 0; i< listSubGunFire.Count;i++)
												{
													Transform fx = Instantiate(GlobalVariables.Instance.PlaneBullet()) as Transform;
													// The gun anchor itself is rotated and reset to unit
													// scale before the bullet effect, scaled to 0.7, is
													// placed at its origin.
													listSubGunFire[i].localRotation = Quaternion.Euler(90f, 0f, 0f);
													listSubGunFire[i].localScale = Vector3.one;
													fx.parent = listSubGunFire[i];
													fx.localPosition = Vector3.zero;
													fx.localRotation = Quaternion.identity;
													fx.gameObject.layer = LayerMask.NameToLayer("PlaneModel");
													fx.localScale = new Vector3(0.7f, 0.7f, 0.7f);
												}											
												
		                                    	StartCoroutine(PlayAnim());
		                                    	
		                                    	
		                                    },
		                                    ()=>{
		                                    });
	}

	/// <summary>
	/// Starts at (0.47, 0, 0.2) with no velocity. The z velocity falls by 0.3 per second², and once
	/// z passes -0.3 the y velocity rises by 0.25 per second². Ignoring frame stepping, z reaches
	/// -0.3 after about 1.8 s, and the loop ends at z = -3.5 after about 5 s.
	/// </summary>
	IEnumerator PlayAnim() {		
		float x = 0.47f;
		float z = 0.2f;
		float y = 0f;
		
		float velz = 0f;
		float vely = 0f;
		
		float accz = -0.3f;
		float accy = 0.25f;
		
		while (z > -3.5f) {
			float dt = Time.deltaTime;
			
			velz += accz * dt;
			if (z < -0.3f) {
				vely += accy * dt;
			}
			
			z += velz * dt;
			y += vely * dt;

			PlaneParent.transform.localPosition = new Vector3(x, y, z);
			// Facing the velocity vector makes the plane's nose follow its path as it starts to
			// climb.
			PlaneParent.transform.localRotation = Quaternion.LookRotation(new Vector3(0f, vely, velz));

			yield return null;
		}		
	}
}
