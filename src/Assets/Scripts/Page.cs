/*
 * Names the two page states, play and pause, as a serializable enum.
 */
using UnityEngine;


[System.Serializable]
public enum Page {
	PLAY	,PAUSE
}
