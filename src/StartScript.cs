/*
 * Builds the asteroid field at scene start, then hands over control. Awake disables control, locks
 * the cursor and starts GenerateAsteroids, which places asteroids over several frames and sets
 * finishedAsteroids at the end. Update waits for that flag, then enables control and planetary
 * movement, shows helpCanvas and fades in. That lets RandomizeLoadingText hide itself and lets
 * OrbitScript and SimpleMovement start acting.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class StartScript : MonoBehaviour
{
    bool finishedAsteroids;

    public int startDistance = 100; // Start asteroid loop at value
    public int asteroidCount = 1000;
    public GameObject asteroidPrefab;
    public float asteroidDistance = 200f; // Distance to planet paths within which no asteroids are generated
    public float generateRadius = 1000f;
    public Vector3 minASize;
    public Vector3 maxASize;

    public int asteroidsBeforeYield = 10;

    public GameObject helpCanvas;

    public Transform[] Planets;

    void Awake()
    {
        GlobalScript.controlEnabled = false;

        StartCoroutine("GenerateAsteroids");
        Cursor.lockState = CursorLockMode.Locked;
    }

    void Update()
    {
        if (!GlobalScript.controlEnabled && finishedAsteroids && !GlobalScript.planetaryMovementEnabled)
        {
            GlobalScript.controlEnabled = true;
            GlobalScript.planetaryMovementEnabled = true;
            helpCanvas.SetActive(true);
            GlobalScript.FadeIn(2f);
        }
    }

    IEnumerator GenerateAsteroids()
    {
        // Spiral generation
        for (int i = startDistance; i < asteroidCount; i++)
        {
            // With the default of 10, about ten asteroids are made per frame; a zero value would
            // throw on the modulo.
            if (i % asteroidsBeforeYield == 0)
                yield return null;

            // Skip asteroids that would be in each planet's orbit path
            bool inPlanetPath = false;
            foreach (Transform t in Planets)
            {
                // Ring radius is i times generateRadius over asteroidCount; with defaults i = 500
                // gives 500, and it is skipped if any planet lies within asteroidDistance of that
                // radius from the origin.
                if (Mathf.Abs(i * (generateRadius / asteroidCount) - t.position.magnitude) < asteroidDistance)
                {
                    inPlanetPath = true;
                    break;
                }
            }

            if (inPlanetPath)
                continue;

            // The normalized point is only a direction, so each asteroid sits exactly on its ring
            // radius in the y = 0 plane.
            Vector2 randPos = Random.insideUnitCircle.normalized;

            Vector3 pos = new Vector3(
                randPos.x * (i * (generateRadius / asteroidCount)),
                0,
                randPos.y * (i * (generateRadius / asteroidCount))
            );

            GameObject go = Instantiate(
                asteroidPrefab,
                pos,
                Quaternion.identity,
                transform
            );

            // Names are two random capital letters followed by i padded to four digits, e.g. i =
            // 42 ends in 0042.
            go.name = System.Convert.ToChar(Random.Range(65, 91)).ToString()
              + System.Convert.ToChar(Random.Range(65, 91)).ToString()
              + i.ToString().PadLeft(4, '0');

            // One random factor is used for all three axes, so every size lies on the line between
            // minASize and maxASize.
            Vector3 size = Vector3.Lerp(minASize, maxASize, Random.value);

            go.transform.localScale = size;
        }

        finishedAsteroids = true;
    }
}
