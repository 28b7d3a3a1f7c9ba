/*
 * Moves a planet or asteroid around the world origin and reports when it overlaps the player. When
 * distance is zero, Start fills in distance, speed, spin and angle from the current position.
 * Objects above y 1 then get a tilted orbit axis, and the rest are placed on their circle at the
 * stored angle. Update only acts while GlobalScript.planetaryMovementEnabled is set. It spins the
 * object, moves it along its orbit and, outside an orbit, sends Collide with itself to the first
 * player collider it finds.
 */
using System;
using UnityEngine;

public class OrbitScript : MonoBehaviour
{
    public float distance;
    public float speed;
    public float rotateSpeed;
    public float angle;
    Vector3 obliqueAxis;

    // Start is called before the first frame update
    void Start()
    {
        // A zero distance means no set values, so a speed in 1 to 6.5 and a spin in -500 to 500
        // are picked at random.
        if (distance == 0f)
        {
            distance = transform.position.magnitude;
            speed = UnityEngine.Random.Range(1f, 6.5f);
            rotateSpeed = UnityEngine.Random.Range(-500f, 500f);
            angle = Mathf.Atan2(transform.position.z, transform.position.x);
            angle = angle * Mathf.Rad2Deg;
        }

        // A negative distance from the inspector becomes a positive radius for the placement and
        // the speed division.
        distance = Mathf.Abs(distance);

        if (angle == 0f)
        {
            angle = Mathf.Atan2(transform.position.z, transform.position.x);
            angle = angle * Mathf.Rad2Deg;
        }

        if (transform.position.y > 1f)
        {
            // The orbit plane then holds both the position and the world x axis, and rotating
            // about the origin keeps the object at its current radius.
            obliqueAxis = Vector3.Cross(transform.position, Vector3.right);
        }
        else
        {
            // The angle is in degrees, so it is turned into radians for Sin and Cos.
            transform.position = new Vector3(
                Mathf.Cos(angle * Mathf.Deg2Rad) * distance,
                transform.position.y,
                Mathf.Sin(angle * Mathf.Deg2Rad) * distance
            );
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (GlobalScript.planetaryMovementEnabled)
        {
            transform.Rotate(0, -rotateSpeed * Time.deltaTime, 0);

            // Move true orbit moons in plane that includes their position.
            if (obliqueAxis.magnitude > 0f)
            {
                // Degrees per second are speed times 66 over distance, e.g. speed 3 at distance
                // 132 gives 1.5, so farther bodies turn slower.
                transform.RotateAround(
                    Vector3.zero,
                    obliqueAxis,
                    -speed * Time.deltaTime * (66f / distance)
                );
            }
            else
            {
                transform.RotateAround(
                    Vector3.zero,
                    Vector3.up, 
                    -speed * Time.deltaTime * (66f / distance)
                );
            }

            // Check collision if not orbiting
            if (!GlobalScript.orbiting)
            {
                // The overlap radius is the object's x scale and only the Player layer counts;
                // only the first hit gets the message.
                Collider[] hitColliders = Physics.OverlapSphere(
                    transform.position, transform.localScale.x, 1 << LayerMask.NameToLayer("Player")
                );

                if (hitColliders.Length > 0)
                    hitColliders[0].gameObject.SendMessage("Collide", this, SendMessageOptions.DontRequireReceiver);
            }
        }
        
    }
}
