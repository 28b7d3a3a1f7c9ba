/*
 * Moves and turns the player from input only while control is enabled and no orbit is active. The
 * combined sideways and forward step is tried whole, then sideways only, then forward only. The
 * first position with no Obstacle-layer collider within colDistance is taken, and if all three
 * overlap the player stays put. Colliders hit by the whole step get Collide with the player's
 * transform, which is how PlanetCollision starts an orbit.
 */
using UnityEngine;

public class SimpleMovement : MonoBehaviour
{
    public float moveSpeed = 1f;
    public float lookSpeed = 1f;
    public float colDistance = 1f;
    public float maxDistance = 900;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (!GlobalScript.controlEnabled || GlobalScript.orbiting)
            return;

        Vector3 newPosition = transform.position;

        // A full-input step is moveSpeed per frame, with no Time.deltaTime factor.
        Vector3 deltaRight = transform.right * Input.GetAxis("Horizontal") * moveSpeed;

        newPosition += deltaRight;

        Vector3 deltaForward = transform.forward * Input.GetAxis("Vertical") * moveSpeed;

        newPosition += deltaForward;
        

        // Tiny steps are skipped, and positions at maxDistance or more from the origin are
        // refused, keeping the player inside that sphere.
        if ((newPosition - transform.position).magnitude > 0.0001f && newPosition.magnitude < maxDistance)
        {
            Collider[] otherColliders = Physics.OverlapSphere(
                newPosition, colDistance, 1 << LayerMask.NameToLayer("Obstacle")
            );

            if (otherColliders.Length == 0)
                transform.position = newPosition;
            else
            {
                foreach (Collider c in otherColliders)
                    c.gameObject.SendMessage("Collide", transform, SendMessageOptions.DontRequireReceiver);

                // Try moving right or forward only, for better sliding along planets or through asteroids
                newPosition = transform.position + deltaRight;
                otherColliders = Physics.OverlapSphere(
                    newPosition, colDistance, 1 << LayerMask.NameToLayer("Obstacle")
                );

                if (otherColliders.Length == 0)
                    transform.position = newPosition;
                else
                {
                    newPosition = transform.position + deltaForward;
                    otherColliders = Physics.OverlapSphere(
                        newPosition, colDistance, 1 << LayerMask.NameToLayer("Obstacle")
                    );

                    if (otherColliders.Length == 0)
                        transform.position = newPosition;
                }
            }
        }

        // Turning still happens when the move was blocked or refused.
        transform.Rotate(0, Input.GetAxis("Mouse X") * lookSpeed, 0);
    }
}
