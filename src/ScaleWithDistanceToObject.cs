using UnityEngine;

public class ScaleWithDistanceToObject : MonoBehaviour
{
    public Transform target;
    public Vector3 minScale;
    public Vector3 maxScale;

    // Distance beyond which the scale is maxScale, but still uses lerp to get maxScale
    public float maxDistance;

    // Distance before which minScale will be guaranteed
    public float minDistance;

    public bool printDebug;

    // Start is called before the first frame update

    void Start()
    {
        // Falls back to the object named PlutoPivot; a missing object would throw.
        if (target == null)
            target = GameObject.Find("PlutoPivot").transform;

        // Overwrites any inspector value for maxDistance with twice this object's distance from
        // the origin.
        maxDistance = transform.position.magnitude * 2;
    }

    // Update is called once per frame
    void Update()
    {
        if (printDebug)
            Debug.Log((target.position - transform.position).magnitude - minDistance);

        // Lerp clamps its fraction, so minScale holds until distance reaches minDistance and
        // maxScale holds from minDistance plus maxDistance on.
        transform.localScale = Vector3.Lerp(
            minScale,
            maxScale,
            ((target.position - transform.position).magnitude - minDistance) / maxDistance
        );
    }
}
