using UnityEngine;

public class BlastBehaviour : MonoBehaviour
{
    public int elementId;
    public Vector3 direction;

    // Update is called once per frame
    void Update()
    {
        // direction is the speed in units a second, set by PlayerController.
        transform.Translate(direction * Time.deltaTime);
    }
}
