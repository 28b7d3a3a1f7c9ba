/*
 * Shows a random line from LoadText and swaps it every changeInterval seconds while loading. Once
 * planetary movement starts, the object disables itself. After control is enabled, Update does
 * nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class RandomizeLoadingText : MonoBehaviour
{
    public float changeInterval;
    float timer = 0;
    public string[] LoadText;

    // Start is called before the first frame update
    void Start()
    {
        // LoadText must hold at least one entry.
        GetComponent<Text>().text = LoadText[UnityEngine.Random.Range(0, LoadText.Length)];
    }

    // Update is called once per frame
    void Update()
    {
        if (GlobalScript.controlEnabled)
            return;

        if (GlobalScript.planetaryMovementEnabled)
            gameObject.SetActive(false);

        timer += Time.deltaTime;

        if (timer > changeInterval)
        {
            // Subtracting keeps leftover time so swaps stay on the interval.
            timer -= changeInterval;
            GetComponent<Text>().text = LoadText[UnityEngine.Random.Range(0, LoadText.Length)];
        }
    }
}
