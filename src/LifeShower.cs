using UnityEngine;
using UnityEngine.UI;

public class LifeShower : MonoBehaviour
{
    public Sprite whiteSprite;
    public Sprite redSprite;
    public Image[] images;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        for(int i = 0;i<images.Length;i++){
            // Slots beyond maxHealth are hidden; the array must hold at least maxHealth images.
            images[i].enabled = i<Global.maxHealth;
            // Red slots are current health, white ones lost health.
            if(i<Global.health){
                images[i].sprite = redSprite;
            }else{
                images[i].sprite = whiteSprite;
            }
        }
        
    }
}
