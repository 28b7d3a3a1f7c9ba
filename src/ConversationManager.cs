/*
 * Shows a planet's dialogue one line at a time in a UI Text, paged with the Vertical input.
 * Conversation, reached through the static RunConversation on the instance stored in Start,
 * fetches the lines from ConverseStates, opens the Text's grandparent panel and sets the Up, Down
 * and End child markers. Update then moves the index. Paging past the last line hides the panel
 * and runs atConvEnd, which the ConverseStates builder may have set during the fetch. Leaving
 * orbit closes the panel and resets the state without running the callback.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class ConversationManager : MonoBehaviour {

	private static ConversationManager __self;

	private Text target;
	private GameObject upArrow, downArrow, endInd;
	
	private string planet;
	private string[] conv;
	
	private int curConv;

	public static Action atConvEnd;

	// Use this for initialization
	void Start () {
		__self = this;
	}
	
	// Update is called once per frame
	void Update () {
		if (target == null) {
			return;
		}

		if (conv == null || conv.Length == 0) {
			return;
		}

		// A hidden panel means the conversation is over; conv and curConv stay as they were until
		// the next Conversation call.
		if (!target.transform.parent.parent.gameObject.activeSelf) {
			return;
		}

		if(!GlobalScript.orbiting)
		{
			target.transform.parent.parent.gameObject.SetActive(false);
			curConv = 0;
			conv = null;
			target = null;
			return;
		}

		int direction = 0;
		if (Input.GetButtonDown ("Vertical")) {
			float axis = Input.GetAxis("Vertical");
			if(axis > 0)
			{
				//Up
				direction = -1;
			}
			else if(axis < 0)
			{
				//Down
				direction = 1;
			}
		}

		if(direction == 0)
		{
			return;
		}

		curConv += direction;
		if (curConv < 0) {
			curConv = 0;
			return;
		}

		

		// Example: with three lines, index 2 shows End, and one more down press gives 3, which
		// hides the panel and fires the callback.
		if (curConv == conv.Length) {
			target.transform.parent.parent.gameObject.SetActive(false);
			if(atConvEnd != null)
			{
				atConvEnd();
			}
			return;
		}

		target.text = conv [curConv];

		if (curConv == 0) {
			upArrow.SetActive(false);
		} else {
			upArrow.SetActive(true);
		}

		downArrow.SetActive(true);

		
		if (curConv == conv.Length - 1) {
			endInd.SetActive(true);
		} else {
			endInd.SetActive(false);
		}
	}

	public static void RunConversation(string p, Text t)
	{
		__self.Conversation (p, t);
	}

	public void Conversation(string p, Text t) {
		target = t;
		upArrow = target.transform.FindChild("Up").gameObject;
		downArrow = target.transform.FindChild("Down").gameObject;
		endInd = target.transform.FindChild ("End").gameObject;
		
		planet = p;
		// Cleared before the fetch because GetConversation may assign a new callback; clearing it
		// afterwards would drop that callback.
		atConvEnd = null;
		
		conv = ConverseStates.GetConversation (planet);

		if(conv == null)
		{
			return;
		}
		
		target.transform.parent.parent.gameObject.SetActive (true);
		
		curConv = 0;
		target.text = conv [curConv];
		
		if (curConv == 0) {
			upArrow.SetActive(false);
		} else {
			upArrow.SetActive(true);
		}
		
		downArrow.SetActive(true);
		
		
		if (curConv == conv.Length - 1) {
			endInd.SetActive(true);
		} else {
			endInd.SetActive(false);
		}
	}
}
