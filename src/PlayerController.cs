/*
 * Moves and animates the player, fires blasts, takes hits and raises game over through shared
 * Global state. Update checks health for defeat, counts down its timers, blinks the sprite, and
 * reads movement and fire input only while the game is not over. OnCollisionEnter lowers health
 * and opens a 0.5 second window in which further hits are ignored and the sprite blinks. Movement
 * follows one axis at a time, and a key checked later in the frame overrides an earlier one.
 */
using UnityEngine;

public class PlayerController : MonoBehaviour
{
    public GameObject idle;
    public GameObject walk;
    public GameObject pushButton;
    public GameObject spriteHolder;
    public GameObject defeatedSprite;

    public Vector3 scale;

    private int sprite;

    public GameObject blastPrefab;
    public Vector3 shootDirection;
    public Vector3 shootPosition;
    
    private Vector3 dir = Vector3.left;

    public AudioSource audioSource;
    private float shootAnim;
    public AudioClip shootClip, hitClip;
    public AudioClip defeatClip;
    private float blinkingTime;
    private float blinkingNumber;
    private float reload;
    public Collider collider;

    // Start is called before the first frame update
    void Start()
    {
        audioSource = GetComponent<AudioSource>();
        // The stored scale lets facing be flipped by negating z without drifting from the original
        // size.
        scale = spriteHolder.transform.localScale;

        // These defaults match the D or right arrow branch, so a blast fired before any movement
        // goes toward +z.
        float shootMod = 10f;
        float posMod = -0.25f;
        shootPosition = new Vector3(posMod, 0f, 0.50f);
        shootDirection = new Vector3(0,0, shootMod);
    }

    // Update is called once per frame
    void Update()
    {
        if(Global.health<=0){
            // Sound and the strong shake play only on the frame health first reaches zero, because
            // GameOver is set right after. GameOverTime then keeps growing, and Darkener fades to
            // black once it passes 4.
            if(!Global.GameOver){
                audioSource.clip = defeatClip;
                audioSource.Play();
                Global.cameraShake = 3.75f;                
            }
            Global.GameOver = true;
            Global.GameOverTime += Time.deltaTime;
        }
        
        blinkingTime -= Time.deltaTime;
        shootAnim -= Time.deltaTime;
        sprite = 0;

        float speedMod = 0;
        float shootMod = 10f;
        float posMod = -0.25f;
        if (blinkingTime > 0)
        {
            // The counter grows by 20 per second, so visibility flips every 0.05 s, about ten
            // flips over a 0.5 s hit window.
            blinkingNumber+= Time.deltaTime*20;
            spriteHolder.SetActive(Mathf.FloorToInt(blinkingNumber)%2==0);
        }else
        spriteHolder.SetActive(true);        

        if(Global.GameOver){
            
            collider.enabled = false;
            spriteHolder.SetActive(false);
            defeatedSprite.SetActive(true);
        }else{
            collider.enabled = true;
            defeatedSprite.SetActive(false);
        }


        if(!Global.GameOver){
        // Each point of reloadAdd speeds the countdown by 20 percent. For example, reloadAdd 5
        // doubles the rate, so the 0.35 s cooldown lasts 0.175 s.
        reload -= Time.deltaTime + Time.deltaTime*Global.reloadAdd*0.2f;
        // During the 0.25 s shot pose no key is read, so speedMod stays 0 and the player stands
        // still.
        if (shootAnim<=0)
        {
            if (Input.GetKey(KeyCode.D) || Input.GetKey(KeyCode.RightArrow))
            {
                dir = Vector3.forward;
                sprite = 1;
                speedMod = 1;
                shootPosition = new Vector3(posMod, 0f,0.50f);
                shootDirection = new Vector3(0,0, shootMod);
                spriteHolder.transform.localScale = new Vector3(scale.x,scale.y,scale.z);
            }

            if (Input.GetKey(KeyCode.A) || Input.GetKey(KeyCode.LeftArrow))
            {
                dir = Vector3.forward;
                sprite = 1;
                speedMod = -1f;
                shootPosition = new Vector3(posMod, 0f,-0.50f);
                shootDirection = new Vector3(0,0, -shootMod);
                spriteHolder.transform.localScale = new Vector3(scale.x,scale.y,-scale.z);
            }

            // Holding D and W together ends with W's values, moving toward local -x.
            if (Input.GetKey(KeyCode.W) || Input.GetKey(KeyCode.UpArrow))
            {
                dir = Vector3.left;
                sprite = 1;
                speedMod = 1f;
                shootPosition = new Vector3(posMod-0.5f, 0f,0f);
                shootDirection = new Vector3(-shootMod,0, 0);
                spriteHolder.transform.localScale = new Vector3(scale.x,scale.y,-scale.z);
            }

            if (Input.GetKey(KeyCode.S) || Input.GetKey(KeyCode.DownArrow))
            {
                dir = Vector3.left;
                sprite = 1;
                speedMod = -1f;
                shootPosition = new Vector3(posMod-0.5f, 0f,0f);
                shootDirection = new Vector3(shootMod,0, 0);
                spriteHolder.transform.localScale = new Vector3(scale.x,scale.y,scale.z);
            }
            
        }
        // A shot fires when Space is released, not when it is pressed.
        if(Input.GetKeyUp(KeyCode.Space) && reload<0){            
                audioSource.clip = shootClip;
                audioSource.Play();
            shootAnim = 0.25f;
            GameObject blast = Instantiate(blastPrefab);
            blast.transform.position = spriteHolder.transform.position+shootPosition;
            blast.GetComponent<BlastBehaviour>().elementId = Global.selectedElement;
            blast.GetComponent<BlastBehaviour>().direction = shootDirection;
            reload = 0.35f;
        }
        }
        
        
        // The speed is 4 units per second along dir, in the player's local space.
        transform.Translate(dir * speedMod * Time.deltaTime * 4f);

        // The shooting pose overrides walking or idle.
        if(shootAnim>0){
            sprite = 2;
        }

        idle.SetActive(sprite==0);
        walk.SetActive(sprite==1);
        pushButton.SetActive(sprite==2);
    }

    void OnCollisionEnter(Collision collision)
    {

        if(!Global.GameOver){
        // Hits are ignored while blinkingTime is above zero. Enemies stay in the scene after a
        // hit, while enemy blasts are destroyed below.
        if (collision.gameObject.tag == "Enemy" && blinkingTime<=0)
        {
            
                audioSource.clip = hitClip;
                audioSource.Play();
                Global.cameraShake = 0.15f;
                Global.health--;
                blinkingTime = 0.5f;            
        }

        if (collision.gameObject.tag == "EnemyBlast" && blinkingTime<=0)
        {
            
                audioSource.clip = hitClip;
                audioSource.Play();
                Global.cameraShake = 0.15f;
                Global.health--;
                blinkingTime = 0.5f;
                Destroy(collision.gameObject);
        }
        }
    }
}
