using UnityEngine;

public class GameOverShower : MonoBehaviour
{
    public GameObject gameOverText;
    public GameObject victoryText;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // This line is overridden at once by the next; only Victory decides the victory text.
        victoryText.SetActive(Global.GameOverTime>3);
        victoryText.SetActive(Global.Victory);
        // The game-over text appears three seconds after defeat, before the fade to black at four.
        gameOverText.SetActive(Global.GameOverTime>3);
    }
}
