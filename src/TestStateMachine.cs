/*
 * Exercises a four-state machine. On-screen buttons set currentState, and each state has enter,
 * update and exit methods named after it that log their activity.
 */
using UnityEngine;
using System.Collections;

public class TestStateMachine : StateMachineBehaviourEx
{
	public enum State
	{
		A, B, C, D,
	}

	/// <summary>
	/// A single timer shared by all states and not reset when the state changes, so the first log
	/// after a switch can come early.
	/// </summary>
	float time;

	void Start()
	{
		currentState = State.A;
		time = 0f;
	}

	void OnGUI()
	{
		if (GUI.Button(new Rect(0f, 0, 50, 50), "A"))
			currentState = State.A;
		if (GUI.Button(new Rect(50, 0, 50, 50), "B"))
			currentState = State.B;
		if (GUI.Button(new Rect(100, 0, 50, 50), "C"))
			currentState = State.C;
		if (GUI.Button(new Rect(150, 0, 50, 50), "D"))
			currentState = State.D;
	}

	void UpdateState(State s)
	{
		time += Time.deltaTime;
		// Subtracting 1 rather than zeroing keeps the leftover time (1.03 becomes 0.03), so logs
		// average one per second.
		if (time > 1f)
		{
			time -= 1f;
			DebugEx.Log(s + " Update");
		}
	}

	IEnumerator A_EnterState()
	{
		DebugEx.Log("A Enter");
		yield return 0;
	}

	void A_Update()
	{
		UpdateState(State.A);
	}

	IEnumerator A_ExitState()
	{
		DebugEx.Log("A Exit");
		yield return 0;
	}

	IEnumerator B_EnterState()
	{
		DebugEx.Log("B Enter");
		yield return 0;
	}

	void B_Update()
	{
		UpdateState(State.B);
	}

	IEnumerator B_ExitState()
	{
		DebugEx.Log("B Exit");
		yield return 0;
	}

	IEnumerator C_EnterState()
	{
		DebugEx.Log("C Enter");
		yield return 0;
	}

	void C_Update()
	{
		UpdateState(State.C);
	}

	IEnumerator C_ExitState()
	{
		DebugEx.Log("C Exit");
		yield return 0;
	}

	IEnumerator D_EnterState()
	{
		DebugEx.Log("D Enter");
		yield return 0;
	}

	void D_Update()
	{
		UpdateState(State.D);
	}

	IEnumerator D_ExitState()
	{
		DebugEx.Log("D Exit");
		yield return 0;
	}
}
