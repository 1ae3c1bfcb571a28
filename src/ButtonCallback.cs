/*
 * Relays a UI click to its owner as a numeric id. Init stores the id and a callback, and OnClick
 * calls the callback with that id, logging an error if no callback was set.
 */
using UnityEngine;

class ButtonCallback : MonoBehaviour
{
	int __id;
	
	public int id
	{
		get { return __id; }
		set { __id = value; }
	}

	public delegate void OnClickInParent(int buttonId);
	public OnClickInParent onClickInParent;

	void Awake()
	{
	}

	// Use this for initialization
	void Start()
	{
	}

	public void Init(int aId, OnClickInParent aOnClickInParent)
	{
		id = aId;
		onClickInParent = aOnClickInParent;
	}

	// Update is called once per frame
	void Update()
	{

	}

	public void OnClick()
	{
		if (onClickInParent != null)
			onClickInParent(id);
		else
			DebugEx.LogError("onClickInParent is null.");
	}
}
