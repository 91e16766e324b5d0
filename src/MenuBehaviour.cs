/*
 * Drives the start menu. Update shows the panel whose index equals Global.startMenuPoint, so an
 * index outside 0 to 3 shows none. The button handlers write that index and play a click.
 * startGame resets the game and tells the Darkener to fade to black, and once the fade is complete
 * Update leaves the menu and starts the fade back in.
 */
using UnityEngine;

public class MenuBehaviour : MonoBehaviour
{
    public GameController gameController;
    public Darkener darkener;

    public GameObject mainMenu;
    public GameObject story;
    public GameObject instructions;
    public GameObject credits;

    public AudioSource audioSource;
    public AudioClip clickButtonBehaviourAudioClip;
    public AudioClip clickBackAudioClip;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        mainMenu.SetActive(Global.startMenuPoint == 0);
        story.SetActive(Global.startMenuPoint == 1);
        instructions.SetActive(Global.startMenuPoint == 2);
        credits.SetActive(Global.startMenuPoint == 3);
        // Setting lighten back to true makes this fire once per fade, because the condition needs
        // lighten false.
        if(darkener.alpha>=1f && !darkener.lighten){
            Global.inMenu = false;
            darkener.lighten=true;
        }       
        
    }

    public void startGame(){
        audioSource.clip = clickButtonBehaviourAudioClip;
        audioSource.Play();
        Global.resetGame();
        darkener.lighten = false;    
    }
    public void setToMenuPoint(int number){
        // Index 0 goes back to the main menu and gets the back sound, and any other index gets the
        // forward click.
        if(number==0){
            audioSource.clip = clickBackAudioClip;
            audioSource.Play();
            Global.startMenuPoint = number;
        }else{
            audioSource.clip = clickButtonBehaviourAudioClip;
            audioSource.Play();
            Global.startMenuPoint = number;
        }        
    }
}
