using UnityEngine;
using UnityEngine.UI;

public class ScoreShowers : MonoBehaviour
{
    public Text scoreText;
    public Text starText;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        scoreText.text = "SCORE: " + Global.score.ToString();
        // The XP label shows points still to spend, not total experience earned.
        starText.text = "XP: " + Global.experiencePointsToSpend.ToString();
    }
}
