/*
 * Keeps the player attached to a body and lets it push off again. StartOrbit sets the shared
 * GlobalScript.orbiting flag, places the player at least one unit beyond the body's x scale and
 * faces it. While that flag is set, LateUpdate carries the player along with the body's movement
 * and turns it around the body by horizontal mouse input. Detatch clears the flag, sets
 * GlobalScript.attachDelay and starts a push that Update applies until pushForce runs out.
 */
using UnityEngine;

public class OrbitBody : MonoBehaviour
{
    public float rotateSpeed;
    float distance;
    public Transform targetBody;
    Vector3 lastPosition;

    public GameObject helpText;

    float pushForce;
    Vector3 pushDirection;
    // Start is called before the first frame update
    void Start()
    {
        pushForce = 0f;
        pushDirection = Vector3.zero;
    }

    // Update is called once per frame
    void Update()
    {
        if (GlobalScript.orbiting)
        {
            pushForce = 0f;
            pushDirection = Vector3.zero;

            if (Input.GetButton("Detatch"))
            {
                Detatch();
            }
        }

        // The push moves 10 units per second and pushForce counts down in seconds, so a force of 1
        // carries the player about 10 units.
        if (pushForce > 0)
        {
            transform.position += pushDirection * Time.deltaTime * 10f;

            pushForce -= Time.deltaTime;
        }
    }

    void LateUpdate()
    {
        if (GlobalScript.orbiting)
        {
            // Adding the body's movement since last frame keeps the offset fixed; StartOrbit must
            // set lastPosition first or the first delta would jump.
            Vector3 deltaPos = targetBody.position - lastPosition;
            lastPosition = targetBody.position;
            transform.position += deltaPos;

            transform.RotateAround(
                targetBody.position,
                Vector3.up,
                -Input.GetAxis("Mouse X") * Time.deltaTime * rotateSpeed
            );
        }
    }

    public void StartOrbit(Transform t)
    {
        GlobalScript.orbiting = true;
        targetBody = t;
        distance = (transform.position - targetBody.position).magnitude;
        lastPosition = targetBody.position;
        // For example, a distance of 1.5 to a body of x scale 1 becomes 2.
        if (distance - targetBody.localScale.x < 1)
        {
            distance = targetBody.localScale.x + 1;
        }
        transform.position = targetBody.position
          + (transform.position - targetBody.position).normalized * distance;
        
        transform.LookAt(targetBody);

        helpText.SetActive(true);
        t.gameObject.SendMessage("StartConversation");
    }

    public void Detatch()
    {
        OrbitScript orbitScript = targetBody.GetComponent<OrbitScript>();
        GlobalScript.orbiting = false;
        // PlayerCollision only starts a new orbit once attachDelay is at most zero.
        GlobalScript.attachDelay = 2f;
        helpText.SetActive(false);

        float force = 1f;

        if (pushForce < 0)
        {
            pushDirection = Vector3.zero;
            pushForce = 0;
        }

        // The push points straight out from the body's centre.
        pushDirection = (transform.position - orbitScript.transform.position).normalized;
        pushForce = force;
    }
}
