// Stands in for the outside score board that the game submits its final score to:
// it keeps each submitted score and logs it.
using System.Collections.Generic;
using UnityEngine;

public class ScoreBoard : MonoBehaviour {
	public List<int> scores = new List<int>();
	
	void SubmitScore(int score) {
		scores.Add(score);
		Debug.Log("Score submitted: " + score);
	}
}
