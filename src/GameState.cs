/*
 * Round outcome: still playing, won or lost.
 */
using UnityEngine;

public enum GameState { 
	playing,
	won,
	lost
};
