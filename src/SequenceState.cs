/*
 * Sequence game phases; PlayingSequence is 0 and GameOver is 3.
 */
using UnityEngine;
using UnityEngine.Events;

public enum SequenceState
{
	PlayingSequence,
	WaitingForInput,
	NewAnimal,
	GameOver
}
