/*
 * Logs once at start the dice grade returned for each card grade from 1 to 5 and each card level
 * up to 10 times the grade plus one.
 */
using UnityEngine;

public class TestSpecialEnchant : MonoBehaviour
{
	int tryEnchant = 0;

	int cardGrade = 5;


	// Use this for initialization
	void Start ()
	{
		for (int cardGrade = 1; cardGrade <= 5; cardGrade++)
		{
			// For example, grade 1 covers levels 1 to 20 and grade 5 covers levels 1 to 60.
			for (int cardLevel = 1; cardLevel <= 10 * (cardGrade + 1); cardLevel++)
			{
				int diceGrade = GlobalVariables.GetSpecialEnchantDiceGrade(cardGrade, cardLevel);
				DebugEx.Log("CARD GRADE = " + cardGrade + ", CARD LEVEL = " + cardLevel + ", DICE GRADE = " + diceGrade);
			}
		}
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}
}
