using UnityEngine;
using UnityEngine.UI;

public class Darkener : MonoBehaviour
{
    public Image image;
    public float alpha = 1f;
    private float actualAlpha;
    public bool lighten = true;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // About four seconds after defeat the screen fades to black again.
        if(Global.GameOverTime>4){
            lighten = false;
        }
        if (lighten){
            if(alpha > 0f){
                alpha-=Time.deltaTime*0.5f;
            }
        }else
        {
            if(alpha < 1f){
                alpha+=Time.deltaTime*0.5f;
            }
        }
        // Alpha is shown in 0.05 steps for a stepped fade; the full fade takes about two seconds.
        actualAlpha =Mathf.Floor(alpha*20)/20;
        image.color = new Color(0f,0f,0f, actualAlpha);
    }
}
