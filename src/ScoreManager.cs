using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The chapter's score, shown on the score Text; every chapter starts from zero.
/// </summary>
public class ScoreManager : MonoBehaviour
{
	public static int score;

	private Text text;

	void Awake ()
	{
		text = GetComponent<Text> ();
		score = 0;
	}

	void Update ()
	{
		text.text = "Score: " + score;
	}
} //end of ScoreManager
