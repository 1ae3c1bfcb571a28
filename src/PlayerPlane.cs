/*
 * Builds and runs the in-game player plane from a PlayerPlaneData. Init sets combat state and
 * bullet level, instantiates the plane model, hangs propellers on its PROP/ready children, spawns
 * the shadow and creates a left and a right wingman. Work that needs globally loaded assets runs
 * at once if GlobalVariables reports loaded, otherwise it is queued as a load-completed handler.
 * LevelUp raises the bullet level by the plane's passive bonus during play, and StopWingman and
 * PlayWingman pause and resume the wingmen.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;

/// <summary>
/// Idx, PlaneType and Damage read through planeData, so they must only be used after Init received
/// a non-null PlayerPlaneData.
/// </summary>
public class PlayerPlane : MonoBehaviour
{
	public PlayerBulletLauncher launcher;

	public Elemental elemental;

	public ShadowAnchor shadowAnchor;

	public AudioClipName SkillSound;

	public Transform LW;

	public Transform RW;

	private PlayerPlaneData planeData;

	public GameObject planeObj;

	private WingmanBase wingmanLeft;

	private WingmanBase wingmanRight;

	public ElementalRatios DefenceForElemental = new ElementalRatios();

	private List<Transform> Props = new List<Transform>();

	public PlayerPlaneData PlaneData
	{
		get
		{
			return this.planeData;
		}
	}

	public int Idx
	{
		get
		{
			return this.planeData.Idx;
		}
	}

	public PlaneType PlaneType
	{
		get
		{
			return (PlaneType)this.planeData.PlaneType;
		}
	}

	public float Damage
	{
		get
		{
			return this.planeData.Damage;
		}
	}

	public float CurHP { get; set; }

	public float HP
	{
		get
		{
			// HP is fixed at 1, matching the CurHP of 1 that Init sets.
			return 1f;
		}
	}

	public int BulletLevelUp { get; private set; }

	public void LevelUp()
	{
		// Each call raises the level by one plus the passive PowerUpGetNum, and the launcher gets
		// three steps per level: with PowerUpGetNum 2, BulletLevelUp rises by 3 and the launcher
		// by 9.
		int num = 1 + this.PlaneData.Passive.PowerUpGetNum;
		this.BulletLevelUp += num;
		this.launcher.LevelUp(num * 3);
	}

	public void LevelClear()
	{
	}

	public void Init(PlayerPlaneData planeData)
	{
		// A null argument clears planeData and skips all setup, so no model, shadow or wingmen are
		// created.
		if (planeData == null)
		{
			this.planeData = null;
			return;
		}
		this.planeData = planeData;
		// Copied once here; a later SetElemental on the data object does not update this field.
		this.elemental = planeData.Elemental;
		this.CurHP = 1f;
		this.launcher.SetBulletType(planeData);
		// The starting bullet level comes from the passive PowerUpInitNum, again at three launcher
		// steps per level.
		this.BulletLevelUp = planeData.Passive.PowerUpInitNum;
		this.launcher.LevelUp(this.BulletLevelUp * 3);
		UnityEngine.Object obj = ResourceManager.Instance.LoadPlayerModelDirect(planeData.PlaneIdx);
		// If the model does not load, planeObj, LW, RW and Props are left as they were, but the
		// shadow and wingmen are still set up.
		if (obj != null)
		{
			GameObject model = UnityEngine.Object.Instantiate(obj) as GameObject;
			model.transform.parent = base.transform;
			model.transform.localPosition = Vector3.zero;
			model.transform.localRotation = Quaternion.Euler(-90f, 180f, 0f);
			model.transform.localScale = Vector3.one;
			model.gameObject.layer = LayerMask.NameToLayer("Player");
			this.planeObj = model;
			// Instantiated children keep their own layer, so each mesh is moved onto the Player
			// layer too.
			MeshRenderer[] componentsInChildren = model.GetComponentsInChildren<MeshRenderer>();
			for (int i = 0; i < componentsInChildren.Length; i++)
			{
				componentsInChildren[i].gameObject.layer = model.layer;
			}
			// Each collision transform is looked up by name and is null if the model has no child
			// of that name.
			this.LW = model.transform.FindChild("COLLI_LW");
			this.RW = model.transform.FindChild("COLLI_RW");
			this.Props.Clear();
			for (int j = 0; j < model.transform.childCount; j++)
			{
				Transform child = model.transform.GetChild(j);
				// Only direct children are checked, and both substrings must appear with this
				// exact case.
				if (child.name.Contains("PROP") && child.name.Contains("ready"))
				{
					this.Props.Add(child);
				}
			}
			float propScale = 1.8f;
			// A single propeller is scaled up to 1.8; two or more use scale 1.
			if (this.Props.Count > 1)
			{
				propScale = 1f;
			}
			for (int k = 0; k < this.Props.Count; k++)
			{
				// Each propeller gets its own mount under its PROP child, rotated 100 degrees
				// about x, so the propeller itself only needs a zero local position.
				GameObject propMount = new GameObject();
				propMount.name = "Prop";
				propMount.transform.parent = this.Props[k];
				propMount.transform.localPosition = Vector3.zero;
				propMount.transform.localRotation = Quaternion.Euler(new Vector3(100f, 0f, 0f));
				propMount.transform.localScale = new Vector3(propScale, propScale, propScale);
				// The propeller prefab may not be loaded yet; if not, spawning waits for the
				// load-completed callback, which captures propMount for its mount.
				if (GlobalVariables.Instance.IsLoaded)
				{
					Transform propPrefab = GlobalVariables.Instance.Prop();
					Transform prop = UnityEngine.Object.Instantiate(propPrefab) as Transform;
					prop.transform.parent = propMount.transform;
					prop.transform.localPosition = Vector3.zero;
					prop.gameObject.layer = model.layer;
				}
				else
				{
					GlobalVariables.Instance.AddLoadCompletedHandler(delegate
					{
						Transform propPrefab = GlobalVariables.Instance.Prop();
						Transform prop = UnityEngine.Object.Instantiate(propPrefab) as Transform;
						prop.transform.parent = propMount.transform;
						prop.transform.localPosition = Vector3.zero;
						prop.gameObject.layer = model.layer;
					});
				}
			}
		}
		if (this.shadowAnchor != null)
		{
			if (GlobalVariables.Instance.IsLoaded)
			{
				this.shadowAnchor.SpawnShadow();
			}
			else
			{
				GlobalVariables.Instance.AddLoadCompletedHandler(delegate
				{
					this.shadowAnchor.SpawnShadow();
				});
			}
		}
		// PlayerPlaneData uses -1 for no wingman, which skips this block.
		if (planeData.wingmanIdx >= 0)
		{
			int wingmanIdx = planeData.wingmanIdx;
			int wingmanLevel = planeData.wingmanLevel;
			Elemental wingmanElemental = planeData.wingmanElemental;
			WingmanInfozData wingman = GameData.wingmans.GetWingman(wingmanIdx);
			if (wingman == null)
			{
				DebugEx.LogError("null infoz data");
			}
			else
			{
				// Both wingmen are instances of one prefab, placed symmetrically at x = ±0.16 and
				// slightly behind at z = -0.13.
				Transform wingmanPrefab = GlobalVariables.Instance.Wingman(wingmanIdx);
				Transform tmWingmanLeft = UnityEngine.Object.Instantiate(wingmanPrefab) as Transform;
				tmWingmanLeft.parent = base.transform;
				tmWingmanLeft.localPosition = new Vector3(-0.16f, 0f, -0.13f);
				tmWingmanLeft.localRotation = Quaternion.identity;
				tmWingmanLeft.localScale = Vector3.one;
				Transform tmWingmanRight = UnityEngine.Object.Instantiate(wingmanPrefab) as Transform;
				tmWingmanRight.parent = base.transform;
				tmWingmanRight.localPosition = new Vector3(0.16f, 0f, -0.13f);
				tmWingmanRight.localRotation = Quaternion.identity;
				tmWingmanRight.localScale = Vector3.one;
				DebugEx.Log("PlayerPlane.Init()");
				DebugEx.Var(planeData.Idx);
				DebugEx.Var(planeData.BulletStyle);
				this.wingmanLeft = tmWingmanLeft.GetComponent<WingmanBase>();
				this.wingmanRight = tmWingmanRight.GetComponent<WingmanBase>();
				this.wingmanLeft.Init(wingman, planeData.Star, planeData.BaseLevel, wingmanLevel, wingmanElemental, planeData.BulletStyle, WingmanBase.Position.Left);
				this.wingmanRight.Init(wingman, planeData.Star, planeData.BaseLevel, wingmanLevel, wingmanElemental, planeData.BulletStyle, WingmanBase.Position.Right);
			}
		}
	}

	/// <summary>
	/// Both methods null-check the wingmen, since they are not created when planeData is null,
	/// there is no wingman, or its info lookup failed.
	/// </summary>
	public void StopWingman()
	{
		if (this.wingmanLeft != null)
		{
			this.wingmanLeft.Pause();
		}
		if (this.wingmanRight != null)
		{
			this.wingmanRight.Pause();
		}
	}

	public void PlayWingman()
	{
		if (this.wingmanLeft != null)
		{
			this.wingmanLeft.Resume();
		}
		if (this.wingmanRight != null)
		{
			this.wingmanRight.Resume();
		}
	}
}
