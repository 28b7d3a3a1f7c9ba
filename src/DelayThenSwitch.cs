/*
 * Shows this object for a set time, then activates nextObj and deactivates itself. With doFade,
 * the CanvasGroup alpha rises over duration, holds for duration and falls over duration, so a
 * duration of 2 gives about six seconds before the switch.
 */
using UnityEngine;

public class DelayThenSwitch : MonoBehaviour {

	public float duration;
	public GameObject nextObj;
	
	public bool doFade;
	private CanvasGroup fade;
	private bool fadeIn, display, fadeOut;

	private float timer;

	// Use this for initialization
	void Start () {
		timer = 0;
		if(doFade)
		{
			fade = this.GetComponent<CanvasGroup>();
			fade.alpha = 0;
		}
	}
	
	// Update is called once per frame
	void Update () {
		timer += Time.deltaTime;
		if(doFade)
		{
			if(!fadeIn)
			{
				fade.alpha = timer/duration;
				if(fade.alpha >= 1)
				{
					timer = 0;
					fadeIn = true;
				}
			}
			else if(!display)
			{
				if(timer >= duration)
				{
					display = true;
					timer = 0;
				}
			}
			else if(!fadeOut)
			{
				fade.alpha = 1 - timer/duration;
				if(fade.alpha <= 0)
				{
					timer = 0;
					fadeOut = true;
				}
			}
			else
			{
				// This branch runs on the frame after the fade-out finishes.
				if(nextObj != null)
				{
					nextObj.SetActive(true);
				}
				this.gameObject.SetActive(false);
			}
		} 
		else
		{
			// Without fading, the switch happens on the first frame on which the elapsed time
			// reaches duration.
			if(timer >= duration)
			{
				if(nextObj != null)
				{
					nextObj.SetActive(true);
				}
				this.gameObject.SetActive(false);
			}
		}
	}
}
