/*
 * Tracks which of four elements is selected in Global.selectedElement, changed by a cycling key or
 * by number keys, with a sound on each press. Each frame it shows the selected element's image and
 * hides its sphere, while the other slots show only their spheres.
 */
using UnityEngine;
using UnityEngine.UI;

public class ElementShower : MonoBehaviour
{
    public Image[] elementImages;
    public Image[] elementSphereImages;

    public AudioClip changeClip;

    public AudioSource audioSource;

    private void Start() {
        audioSource = gameObject.GetComponent<AudioSource>();
    }

    void Update()
    {
        // E or either Control key cycles through 0, 1, 2, 3; at 3 the selection wraps back to 0.
        if (Input.GetKeyUp(KeyCode.E) || Input.GetKeyUp(KeyCode.LeftControl) || Input.GetKeyUp(KeyCode.RightControl)) {
            audioSource.clip = changeClip;
            audioSource.Play();
            if (Global.selectedElement < 3) {
                Global.selectedElement += 1;
            }
            else {
                Global.selectedElement = 0;
            }
        }

        // Keys 1 to 4 map to indices 0 to 3. These checks run after the cycle check, so a direct
        // choice in the same frame wins.
        if (Input.GetKeyUp(KeyCode.Alpha1)) {
            audioSource.clip = changeClip;
            audioSource.Play();
            Global.selectedElement = 0;
        }

        if (Input.GetKeyUp(KeyCode.Alpha2)) {
            audioSource.clip = changeClip;
            audioSource.Play();
            Global.selectedElement = 1;
        }

        if (Input.GetKeyUp(KeyCode.Alpha3)) {
            audioSource.clip = changeClip;
            audioSource.Play();
            Global.selectedElement = 2;
        }

        if (Input.GetKeyUp(KeyCode.Alpha4)) {
            audioSource.clip = changeClip;
            audioSource.Play();
            Global.selectedElement = 3;
        }

        for (int i = 0; i < elementImages.Length; i++)
        {
            // Sphere images use the inverse test, so each slot shows either its element image or
            // its sphere, never both.
            elementImages[i].enabled = i == Global.selectedElement;
        }

        for (int i = 0; i < elementSphereImages.Length; i++)
        {
            elementSphereImages[i].enabled = i != Global.selectedElement;
        }
    }
}
