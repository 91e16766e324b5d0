using UnityEngine;

public class GameController : MonoBehaviour
{
    public GameObject menu;
    public GameObject game;

    // Update is called once per frame
    void Update()
    {
        // MenuBehaviour clears inMenu once the screen is dark; from then on the game shows.
        menu.SetActive(Global.inMenu);
        game.SetActive(!Global.inMenu);
    }
}
