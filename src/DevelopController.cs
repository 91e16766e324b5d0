/*
 * Lets the player spend experience points to raise max health or the reload bonus, each capped at
 * 10. Each attempt plays one clip when it succeeds and another when it is refused. Update redraws
 * every frame from the shared Global values: one heart per health point, one bow per reload level,
 * and the label with the remaining points.
 */
using UnityEngine;
using UnityEngine.UI;

public class DevelopController : MonoBehaviour
{
    public GameObject[] hearts;
    public GameObject[] bows;

    public Text text;

    public AudioSource audioSource;

    public AudioClip developClip;
    public AudioClip cantDevelopClip;

    private void Start() {
        // Replaces any AudioSource set in the inspector with the one on this GameObject; if there
        // is none, the later Play calls fail.
        audioSource = gameObject.GetComponent<AudioSource>();
    }

    void Update()
    {
        for (int i = 0; i < hearts.Length; i++)
        {
            // Each frame, for example maxHealth 3 shows hearts 0 to 2 and hides the rest.
            hearts[i].SetActive(i < Global.maxHealth);
        }

        for (int i = 0; i < bows.Length; i++)
        {
            bows[i].SetActive(i < Global.reloadAdd);
        }

        text.text = "Points to spend: " + Global.experiencePointsToSpend;
    }

    public void upgradeLives() {
        // A refusal happens with no points left or at the cap of 10, and costs nothing; points
        // drop only after a successful raise, so they never go below zero here.
        if (Global.experiencePointsToSpend > 0) {
            if (Global.maxHealth < 10) {
                audioSource.clip = developClip;
                audioSource.Play();
                Global.maxHealth += 1;
                Global.experiencePointsToSpend -= 1;
            }
            else {
                audioSource.clip = cantDevelopClip;
                audioSource.Play();
            }
        }
        else {
            audioSource.clip = cantDevelopClip;
            audioSource.Play();
        }
    }

    public void upgradeReload() {
        if (Global.experiencePointsToSpend > 0) {
            // Follows the same rules as upgradeLives, so a reloadAdd of 10 also lights at most ten
            // bows.
            if (Global.reloadAdd < 10) {
                audioSource.clip = developClip;
                audioSource.Play();
                Global.reloadAdd += 1;
                Global.experiencePointsToSpend -= 1;
            }
            else {
                audioSource.clip = cantDevelopClip;
                audioSource.Play();
            }
        }
        else {
            audioSource.clip = cantDevelopClip;
            audioSource.Play();
        }
    }
}
