/*
 * Holds the game's shared static state and drives the screen fade and the closing sequence. Start
 * stores the instance and resets the statics, which persist across scene loads; other scripts then
 * use the static methods to mark planets joined, get the player, start fades that can load a
 * scene, and set the finale flag. LateUpdate plays the finale in stages once the fade panel is
 * fully clear.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GlobalScript : MonoBehaviour {
	public static GlobalScript __self = null;

	public static bool controlEnabled = false;
	public static bool planetaryMovementEnabled = false;
	public static bool orbiting = false;

	private static string afterFade;

	public CanvasGroup fadePanel;
	private static float fadeDuration;
	private float fadeTimer;
	private static float fadeDirection;

	/// <summary>
	/// JoinPluto indexes both this array and planets with the same value, so a planet's index is
	/// shared between the two.
	/// </summary>
	private bool[] joinedPlanets;

	public GameObject player;

	public GameObject CeresPrefab;
	public GameObject obliqueTarget;
	public GameObject[] planets;

	public static bool finale;
	private int finaleStage;

	public static float attachDelay;

	private float acceleration = 0.1f;
	
	// Use this for initialization
	void Start () {
		__self = this;
		afterFade = string.Empty;

		finale = false;

		joinedPlanets = new bool[9];
		joinedPlanets [0] = false;
		joinedPlanets [1] = false;
		joinedPlanets [2] = false;
		joinedPlanets [3] = false;
		joinedPlanets [4] = false;
		joinedPlanets [5] = false;
		joinedPlanets [6] = false;
		joinedPlanets [7] = false;
		joinedPlanets [8] = false;

		controlEnabled = false;
		planetaryMovementEnabled = false;
		orbiting = false;

		// The screen starts covered; LateUpdate does nothing until a FadeIn brings the alpha down
		// to 0.
		fadePanel.alpha = 1;
	}
	
	// Update is called once per frame
	void Update () {
		if(fadeDirection != 0)
		{
			fadeTimer += Time.deltaTime;
			// FadeOut sets +1, and the alpha climbs as elapsed time over duration, so FadeOut(5)
			// gives 0.5 after 2.5 seconds; FadeIn sets -1, and the next branch uses 1 minus that
			// ratio.
			if(fadeDirection > 0.1f)
			{
				fadePanel.alpha = fadeTimer/fadeDuration;
				if(fadeTimer >= fadeDuration)
				{
					fadePanel.alpha = 1;
					fadeDirection = 0;
					fadeTimer = 0;

					// Only EndShattered and EndComplete set afterFade; the empty value from Start
					// lets plain fades finish without a scene change.
					if(afterFade != string.Empty)
					{
						SceneManager.LoadScene(afterFade);
					}

				}
			}
			else if(fadeDirection < 0.1f)
			{
				fadePanel.alpha = 1 - fadeTimer/fadeDuration;
				if(fadeTimer >= fadeDuration)
				{
					fadePanel.alpha = 0;
					fadeDirection = 0;
					fadeTimer = 0;

					if(afterFade != string.Empty)
					{
						SceneManager.LoadScene(afterFade);
					}

				}
			}
		}

		if(attachDelay > 0)
		{
			attachDelay -= Time.deltaTime;
		}
	}
	
	void LateUpdate() {
		if (fadePanel.alpha > 0)
			return;

		if (finale) {
			controlEnabled = false;
			if (finaleStage == 0) {
				// Acceleration starts at 0.1, gains 0.1 per second and caps at 1 after about nine
				// seconds, so the speed ramps from 8 to 80 units per second.
				acceleration += Time.deltaTime * 0.1f;
				if (acceleration >= 1f)
					acceleration = 1f;
				Vector3 start = player.transform.position;
				Vector3 end = Vector3.MoveTowards(start, planets[4].transform.position, Time.deltaTime*80f*acceleration);
				player.transform.LookAt(end);
				player.transform.position = end;
				// Stage 0 ends once the player is closer to planets[4] than that object's world x
				// scale.
				if ((player.transform.position - planets[4].transform.position).magnitude < planets[4].transform.lossyScale.x) {
					++finaleStage;
				}
			} else if (finaleStage == 1) {
				GameObject newPlanet = Instantiate(CeresPrefab, planets[4].transform.position, Quaternion.identity);
				planets[4].SetActive(false);
				// The spawned prefab replaces the array entry, so stage 2 and any later reader of
				// planets[4] see the new object.
				planets[4] = newPlanet;
				player.transform.FindChild("Pluto").localScale *= 0.5f;
				acceleration = 0.1f;
				++finaleStage;
			} else if (finaleStage == 2) {
				acceleration += Time.deltaTime * 0.1f;
				if (acceleration >= 1f)
					acceleration = 1f;
				player.transform.position = Vector3.MoveTowards(player.transform.position, obliqueTarget.transform.position, Time.deltaTime*80f*acceleration);
				player.transform.LookAt(planets[4].transform);
				if ((player.transform.position - obliqueTarget.transform.position).magnitude < 0.5f) {
					OrbitScript os = player.AddComponent<OrbitScript>();
					// The orbit radius is the player's distance from the world origin at the
					// moment of arrival.
					os.distance = player.transform.position.magnitude;
					os.rotateSpeed = 0;
					os.speed = 2.6f;
					// Starts a ten-second fade to CompletedScene; once the alpha rises above 0,
					// LateUpdate stops running the stages.
					EndComplete();
					++finaleStage;
				}
			} else if(finaleStage == 3) {
				player.transform.LookAt(Vector3.zero);
			}
		}
	}

	//Methods

	public static void FadeIn(float speed)
	{
		fadeDirection = -1;
		fadeDuration = speed;
	}

	public static void FadeOut(float speed)
	{
		fadeDirection = 1;
		fadeDuration = speed;
	}

	public static void EndShattered()
	{
		controlEnabled = false;
		afterFade = "ShatteredScene";
		FadeOut (5);
	}
	
	public static void EndComplete()
	{
		controlEnabled = false;
		afterFade = "CompletedScene";
		FadeOut (10);
	}

	/// <summary>
	/// p must be a valid index into both planets and the nine-entry joinedPlanets array.
	/// </summary>
	public static void JoinPluto(int p)
	{
		__self.planets [p].SetActive (false);
		__self.joinedPlanets [p] = true;
	}

	public static bool hasJoined(int planet)
	{
		return __self.joinedPlanets [planet];
	}

	public static GameObject getPlayer()
	{
		return __self.player;
	}

	/// <summary>
	/// Sets the flag that LateUpdate and AsteroidCollision read; the finale stages start from
	/// finaleStage's current value.
	/// </summary>
	public static void Finale() {
		finale = true;
	}
}
