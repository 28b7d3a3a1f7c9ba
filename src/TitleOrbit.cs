using UnityEngine;

/// <summary>
/// Title-screen motion: spins the object and circles it around a target at fixed rates.
/// </summary>
public class TitleOrbit : MonoBehaviour
{
    public Transform target;
    public float speed;
    public float rotateSpeed;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        transform.Rotate(0, -rotateSpeed * Time.deltaTime, 0);

        transform.RotateAround(
            target.position,
            Vector3.up,
            -speed * Time.deltaTime
        );
    }
}
