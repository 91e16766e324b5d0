using UnityEngine;
using UnityEngine.UI;

public class UIController : MonoBehaviour
{

    public GameObject ingameUI;
    public GameObject betweenGamesUI;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // On victory both panels hide, so only the victory display is left.
        betweenGamesUI.SetActive(!Global.inGame && !Global.Victory);
        ingameUI.SetActive(Global.inGame  && !Global.Victory);
    }

    /// <summary>
    /// Intended to be wired to a UI button that starts the next level.
    /// </summary>
    public void goIngame(){
        Global.goInGame();        
    }
}
