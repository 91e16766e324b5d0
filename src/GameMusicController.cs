/*
 * Chooses background music each frame from the shared Global flags and restarts the AudioSource
 * only when the chosen clip changes. Victory takes precedence over game over, and game over
 * silences the music by assigning a null clip. Otherwise being in game picks a clip by level 1 to
 * 4, and anything else plays the between-level clip.
 */
using UnityEngine;

public class GameMusicController : MonoBehaviour
{
    public AudioSource audioSource;
    public AudioClip level1Music;
    public AudioClip level2Music;
    public AudioClip level3Music;
    public AudioClip level4Music;
    public AudioClip victoryMusic;
    public AudioClip betweenLevelMusic;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if(!Global.Victory){
            if(!Global.GameOver){
            if(Global.inGame){
                // A currentLevel outside 1 to 4 matches no branch, so the previous clip keeps
                // playing.
                if(Global.currentLevel==1){
                    setClip(level1Music);
                }
                if(Global.currentLevel==2){
                    setClip(level2Music);
                }
                if(Global.currentLevel==3){
                    setClip(level3Music);
                }            
                
                if(Global.currentLevel==4){
                    setClip(level4Music);
                }
            }else{
                setClip(betweenLevelMusic);
            }
        }else{
            setClip(null);
        }
        }else{
            setClip(victoryMusic);
        }        
    }

    private void setClip(AudioClip clip){
        // Without this comparison Play would run every frame and keep restarting the track from
        // its start.
        if(audioSource.clip!=clip){
            audioSource.clip = clip;
            audioSource.Play();
        }
    }
}
