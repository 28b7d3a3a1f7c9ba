/*
 * Starts the conversation named after this object in conversationTarget's panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class ConversationStart : MonoBehaviour {
	
	public Text conversationTarget;

	public void StartConversation()
	{
		ConversationManager.RunConversation (this.gameObject.name, conversationTarget);
	}
}
