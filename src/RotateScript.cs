using UnityEngine;

public class RotateScript : MonoBehaviour
{
    public float speed;

    // Update is called once per frame
    void Update()
    {
        // Spins about the local y axis at speed degrees per second.
        transform.Rotate(0f, speed * Time.deltaTime, 0f);
    }

}
