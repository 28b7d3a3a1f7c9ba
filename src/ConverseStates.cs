/*
 * Builds each planet's dialogue as an array of lines and advances that planet's progress counter
 * in the same call, so fetching a conversation also records it. GetConversation is the static
 * entry point: it maps a planet name to one of the builders on the single instance stored in
 * Start. Every builder reads two counters, its own and Phaeton's; until Phaeton's counter leaves
 * 0, planets give only small talk. Recruiting branches set ConversationManager.atConvEnd to a
 * callback that calls GlobalScript.JoinPluto and sends Detatch to the player, and most planets
 * check GlobalScript.hasJoined for earlier recruits before agreeing.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Counters go from 0 before the first talk to 1 after a talk that did not recruit, and to 2 (3 for
/// Jupiter) once recruiting lines were built; a value that a builder has no case for yields an
/// empty array.
/// </summary>
public class ConverseStates : MonoBehaviour {

	/// <summary>
	/// Set in Start; every static call dereferences it, so GetConversation must not run before this
	/// component's Start.
	/// </summary>
	private static ConverseStates __self;
	
	/// <summary>
	/// Keyed by the exact names used in GetConversation's switch; the builders read it with the
	/// indexer, which throws KeyNotFoundException for a name that Start did not add.
	/// </summary>
	private Dictionary<string, int> planetConversation;
	
	// Use this for initialization
	void Start () {
		__self = this;

		// Rebuilt on every Start, so each load of the scene begins with every counter at 0.
		planetConversation = new Dictionary<string, int> ();

		// Add throws on a duplicate key, so each name may appear only once in this list.
		planetConversation.Add ("Mercury", 0);
		planetConversation.Add ("Venus", 0);
		planetConversation.Add ("Earth", 0);
		planetConversation.Add ("Mars", 0);
		planetConversation.Add ("Phaeton", 0);
		planetConversation.Add ("Jupiter", 0);
		planetConversation.Add ("Saturn", 0);
		planetConversation.Add ("Uranus", 0);
		planetConversation.Add ("Neptune", 0);
	}

	/// <summary>
	/// Matching is exact and case-sensitive; ConversationStart passes its GameObject's name, so
	/// each planet object must be named exactly as one of these cases.
	/// </summary>
	public static string[] GetConversation(string planet)
	{
		switch (planet) {
		case "Mercury":
			return __self.MercuryConversation ();
		case "Venus":
			return __self.VenusConversation ();
		case "Earth":
			return __self.EarthConversation ();
		case "Mars":
			return __self.MarsConversation ();
		case "Phaeton":
			return __self.PhaetonConversation ();
		case "Jupiter":
			return __self.JupiterConversation ();
		case "Saturn":
			return __self.SaturnConversation ();
		case "Uranus":
			return __self.UranusConversation ();
		case "Neptune":
			return __self.NeptuneConversation ();
		// ConversationManager.Conversation treats null as nothing to show and returns before
		// opening the panel.
		default:
			return null;
		}
	}

	/// <summary>
	/// Mercury needs no earlier recruit: once Phaeton's counter is nonzero, it joins at once.
	/// Example, first visit after Phaeton has spoken: case 0 takes the else branch, builds six
	/// lines and sets Mercury to 2; a later visit finds 2, which no case matches, and gets an empty
	/// array.
	/// </summary>
	public string[] MercuryConversation () {
		List<string> conv = new List<string> ();
		switch (planetConversation ["Mercury"]) {
		// The greeting line is added only on the first visit; the branch below then picks small
		// talk or the recruiting lines.
		case 0:
			conv.Add("Mercury: Hey buddy, what are you doing way over here?");
			// While Phaeton is still at 0, Mercury gives small talk and moves to 1, so the next
			// visit goes through case 1.
			if(planetConversation["Phaeton"] == 0)
			{
				conv.Add("I know people look down on you 'cause you're small, but you should try making conversation anyway.");
				conv.Add("You are a planet after all. Nothing's gonna change that!");
				planetConversation["Mercury"] = 1;
			}
			else
			{
				conv.Add("I know people look down on you 'cause you're small, but you should try making conversation anyway.");
				conv.Add("You are a planet after all. Nothing's gonna change that!");
				conv.Add("You heard Phaeton saying he's going to throw us into the Sun?");
				conv.Add("That's preposterous! What is he thinking? We'll need some help to talk him down.");
				conv.Add("I'll come with you, in case you need some help.");
				// The counter becomes 2 as soon as the lines are built, while the JoinPluto call
				// waits in the callback that ConversationManager runs only when the reader pages
				// past the last line.
				planetConversation["Mercury"] = 2;
				// JoinPluto(0) hides planets[0] and sets flag 0, which Mars later checks with
				// hasJoined(0).
				ConversationManager.atConvEnd = () => {
					GlobalScript.JoinPluto(0);
					GlobalScript.getPlayer().SendMessage("Detatch");
				};
			}
			break;
		case 1:
			// On repeat visits, the greeting is dropped, and once Phaeton has spoken so are the
			// two small-talk lines, so the recruiting path here has three lines instead of six.
			if(planetConversation["Phaeton"] == 0)
			{
				conv.Add("I know people look down on you 'cause you're small, but you should try making conversation anyway.");
				conv.Add("You are a planet after all. Nothing's gonna change that!");
				planetConversation["Mercury"] = 1;
			}
			else
			{
				conv.Add("You heard Phaeton saying he's going to throw us into the Sun?");
				conv.Add("That's preposterous! What is he thinking? We'll need some help to talk him down.");
				conv.Add("I'll come with you, in case you need some help.");
				planetConversation["Mercury"] = 2;
				ConversationManager.atConvEnd = () => {
					GlobalScript.JoinPluto(0);
					GlobalScript.getPlayer().SendMessage("Detatch");
				};
			}
			break;
		}
		// An unmatched counter such as 2 leaves the list empty, so the result is a zero-length
		// array, not null.
		return conv.ToArray ();
	}
	/// <summary>
	/// Venus joins only if index 3 has joined, the index that Mars's callback passes to JoinPluto.
	/// Without it, Phaeton's news gets a brush-off and the counter stays at 1, so the player can
	/// return after recruiting Mars.
	/// </summary>
	public string[] VenusConversation () {
		List<string> conv = new List<string> ();
		switch (planetConversation ["Venus"]) {
		case 0:
			conv.Add("Venus: Who's there? Why, it's little old Pluto, how are you getting along?");
			if(planetConversation["Phaeton"] == 0)
			{
				conv.Add("It's dangerous this close to the sun, be careful.");
				conv.Add("Watch out for Mars. He's got a mean streak in him.");
				planetConversation["Venus"] = 1;
			}
			else
			{
				conv.Add("Phaeton? Why he's harmless!");
				// hasJoined reads GlobalScript's flags when the lines are built, and the flag is
				// set only by a callback, so Mars's conversation must have been paged to its end,
				// not just started.
				if(GlobalScript.hasJoined(3))
				{
					conv.Add("Is that Mars with you? You must be serious then. I'm coming along.");
					conv.Add("No, don't try to stop me. You're going to hurt yourself, if I'm not there.");
					// Venus joins as index 1, one of the two flags that Uranus and Neptune
					// require.
					planetConversation["Venus"] = 2;
					ConversationManager.atConvEnd = () => {
						GlobalScript.JoinPluto(1);
						GlobalScript.getPlayer().SendMessage("Detatch");
					};
				}
				else
				{
					// A refusal keeps Venus at 1, leaving case 1 to retry the Mars check on the
					// next visit.
					conv.Add("You're just being silly. Run along, now.");
					planetConversation["Venus"] = 1;
				}
			}
			break;
		case 1:
			// Case 1 repeats case 0 without the greeting line, so a refused first visit and a
			// later visit run the same checks.
			if(planetConversation["Phaeton"] == 0)
			{
				conv.Add("It's dangerous this close to the sun, be careful.");
				conv.Add("Watch out for Mars. He's got a mean streak in him.");
				planetConversation["Venus"] = 1;
			}
			else
			{
				conv.Add("Phaeton? Why he's harmless!");
				if(GlobalScript.hasJoined(3))
				{
					conv.Add("Is that Mars with you? You must be serious then. I'm coming along.");
					conv.Add("No, don't try to stop me. You're going to hurt yourself if I'm not there.");
					planetConversation["Venus"] = 2;
					ConversationManager.atConvEnd = () => {
						GlobalScript.JoinPluto(1);
						GlobalScript.getPlayer().SendMessage("Detatch");
					};
				}
				else
				{
					conv.Add("You're just being silly. Run along, now.");
					planetConversation["Venus"] = 1;
				}
			}
			break;
		}
		return conv.ToArray ();
	}
	/// <summary>
	/// Earth follows Venus's pattern with the same check on index 3 and joins as index 2. Example:
	/// a first visit after Phaeton has spoken, with Mars joined, builds six lines (greeting, two
	/// small-talk lines, the Phaeton line and two Mars lines) and sets Earth to 2; without Mars it
	/// builds five lines and sets 1.
	/// </summary>
	public string[] EarthConversation () {
		List<string> conv = new List<string> ();
		switch (planetConversation ["Earth"]) {
		case 0:
			conv.Add("Earth: Hmm? Oh, look, it's Pluto!");
			if(planetConversation["Phaeton"] == 0)
			{
				conv.Add("Hanging out with the small planets for a cycle?");
				conv.Add("Must be lonely all the way in the back.");
				planetConversation["Earth"] = 1;
			}
			else
			{
				conv.Add("Hanging out with the small planets for a cycle?");
				conv.Add("Must be lonely all the way in the back.");
				conv.Add("I wouldn't want to go against a planet like Phaeton.");
				if(GlobalScript.hasJoined(3))
				{
					conv.Add("Oh, Mars, I didn't see you there.");
					conv.Add("I don't want any trouble. If you think it's worth looking into, I'll come.");
					// Index 2 is the second flag, besides Venus's index 1, that Uranus and Neptune
					// check.
					planetConversation["Earth"] = 2;
					ConversationManager.atConvEnd = () => {
						GlobalScript.JoinPluto(2);
						GlobalScript.getPlayer().SendMessage("Detatch");
					};
				}
				else
				{
					conv.Add("We'd need some real strength, and you aren't it.");
					planetConversation["Earth"] = 1;
				}
			}
			break;
		case 1:
			// Once Phaeton has spoken, case 1 skips the greeting and small talk and starts at the
			// Phaeton line.
			if(planetConversation["Phaeton"] == 0)
			{
				conv.Add("Hanging out with the small planets for a cycle?");
				conv.Add("Must be lonely all the way in the back.");
				planetConversation["Earth"] = 1;
			}
			else
			{
				conv.Add("I wouldn't want to go against a planet like Phaeton.");
				if(GlobalScript.hasJoined(3))
				{
					conv.Add("Oh, Mars, I didn't see you there.");
					conv.Add("I don't want any trouble. If you think it's worth looking into, I'll come.");
					planetConversation["Earth"] = 2;
					ConversationManager.atConvEnd = () => {
						GlobalScript.JoinPluto(2);
						GlobalScript.getPlayer().SendMessage("Detatch");
					};
				}
				else
				{
					conv.Add("We'd need some real strength, and you aren't it.");
					planetConversation["Earth"] = 1;
				}
			}
			break;
		}
		return conv.ToArray ();
	}
	/// <summary>
	/// Mars is the second link in the chain: it requires index 0, Mercury's join, and joins as
	/// index 3, which Venus and Earth then require.
	/// </summary>
	public string[] MarsConversation () {
		List<string> conv = new List<string> ();
		switch (planetConversation ["Mars"]) {
		case 0:
			conv.Add("Mars: Who is invading me? Pluto? Pah!");
			if(planetConversation["Phaeton"] == 0)
			{
				conv.Add("Go back to your home in the far reaches of the system.");
				conv.Add("Leave before I retalliate!");
				planetConversation["Mars"] = 1;
			}
			else
			{
				conv.Add("Go back to your home in the far reaches of the system.");
				conv.Add("Leave before I retalliate!");
				conv.Add("Phaeton, you say? I've had my eye on his territory for a while.");
				// Mercury must have finished its recruiting conversation first; otherwise Mars
				// refuses and stays at 1 so that case 1 can check again.
				if(GlobalScript.hasJoined(0))
				{
					conv.Add("I see you are forming an army for this endeavor.");
					conv.Add("Very well. I will lead it to victory in the ensuing battle.");
					planetConversation["Mars"] = 2;
					ConversationManager.atConvEnd = () => {
						GlobalScript.JoinPluto(3);
						GlobalScript.getPlayer().SendMessage("Detatch");
					};
				}
				else
				{
					conv.Add("But you are no warrior and I would be a fool to go it alone.");
					planetConversation["Mars"] = 1;
				}
			}
			break;
		case 1:
			if(planetConversation["Phaeton"] == 0)
			{
				conv.Add("Go back to your home in the far reaches of the system.");
				conv.Add("Leave before I retalliate!");
				planetConversation["Mars"] = 1;
			}
			else
			{
				conv.Add("Phaeton, you say? I've had my eye on his territory for a while.");
				// Same check as case 0; the refusal on the next line keeps the counter at 1 for
				// further retries.
				if(GlobalScript.hasJoined(0))
				{
					conv.Add("I see you are forming an army for this endeavor.");
					conv.Add("Very well. I will lead it to victory in the ensuing battle.");
					planetConversation["Mars"] = 2;
					ConversationManager.atConvEnd = () => {
						GlobalScript.JoinPluto(3);
						GlobalScript.getPlayer().SendMessage("Detatch");
					};
				}
				else
				{
					conv.Add("But you are no warrior and I would be a fool to go it alone.");
					planetConversation["Mars"] = 1;
				}
			}
			break;
		}
		return conv.ToArray ();
	}
	/// <summary>
	/// Phaeton's own counter is the switch that every other builder reads: the first talk moves it
	/// from 0 to 1 and unlocks the recruiting branches everywhere, and later talks give a two-line
	/// text and keep it at 1. It never sets atConvEnd, so Phaeton never joins.
	/// </summary>
	public string[] PhaetonConversation () {
		List<string> conv = new List<string> ();
		switch (planetConversation ["Phaeton"]) {
		case 0:
			conv.Add("Phaeton: They have mocked me long enough!");
			conv.Add("Slow though I am now, with the Sun's chariot, I shall surpass them all.");
			conv.Add("And every one of them I will hurtle into the Sun himself.");
			conv.Add("A fitting sacrifice to my father, and to my future reign over the whole system.");
			// This is the only place where the Phaeton counter changes; until this conversation
			// has been fetched, no planet can be recruited.
			planetConversation["Phaeton"] = 1;
			break;
		case 1:
			conv.Add("*grumble* *grumble* How dare they?");
			conv.Add("*whisper* MY chariot now!");
			planetConversation["Phaeton"] = 1;
			break;
		}
		return conv.ToArray ();
	}
	/// <summary>
	/// Jupiter uses an if instead of a switch, and its counter can only move from 0 to 3. It
	/// answers with one line until Phaeton has spoken, with three lines while index 6 (Saturn's
	/// join) is missing, and with eight lines once Saturn has joined.
	/// </summary>
	public string[] JupiterConversation () {
		List<string> conv = new List<string> ();
		int prog = planetConversation ["Jupiter"];
		// Any other value, including 3 after recruiting, falls through to the return with an empty
		// array.
		if (prog == 0) {
			conv.Add ("Jupiter: Is someone there? No, I guess not.");
			if (planetConversation ["Phaeton"] == 0) {
				// Writing 0 back leaves the counter unchanged; Jupiter records no visit that did
				// not recruit.
				planetConversation ["Jupiter"] = 0;
			} else {
				if(GlobalScript.hasJoined(6))
				{
					conv.Add ("My goodness, all my subjects are here to praise me!");
					conv.Add ("What? Phaeton said he would drive us into the Sun?");
					conv.Add ("Not only would we be destroyed but he would destroy himself!");
					conv.Add ("We cannot stand for this. I shall smite him down myself.");
					conv.Add ("But I shall need a bolt to loose upon him.");
					conv.Add ("You, dear Pluto, are the perfect size to strike deep within his heart.");
					conv.Add ("Though you may not survive, I will make this sacrifice, as your ruler.");
					planetConversation ["Jupiter"] = 3;
					// Unlike the other callbacks, this one also calls GlobalScript.Finale, which
					// sets the static finale flag that GlobalScript.LateUpdate uses to run the
					// closing sequence and that AsteroidCollision checks to stop forwarding
					// collisions.
					ConversationManager.atConvEnd = () => {
						GlobalScript.JoinPluto(5);
						GlobalScript.getPlayer().SendMessage("Detatch");
						GlobalScript.Finale();
					};
				}
				else
				{
					conv.Add ("Did someone say something? I must be getting old.");
					conv.Add ("No one would dare approach me without consulting my subjects.");
					planetConversation ["Jupiter"] = 0;
				}
				
			}
		}
		return conv.ToArray ();
	}
	/// <summary>
	/// Saturn needs both index 7 (Uranus) and index 8 (Neptune) and joins as index 6, the index
	/// Jupiter requires.
	/// </summary>
	public string[] SaturnConversation () {
		List<string> conv = new List<string> ();
		switch (planetConversation ["Saturn"]) {
		case 0:
			conv.Add("Saturn: I sense something beckoning me.");
			if(planetConversation["Phaeton"] == 0)
			{
				conv.Add("Is anyone there?");
				conv.Add("Oh, Pluto! I barely noticed you!");
				planetConversation["Saturn"] = 1;
			}
			else
			{
				conv.Add("Is anyone there?");
				conv.Add("Oh, Pluto! I barely noticed you!");
				conv.Add("Phaeton is saying what?");
				conv.Add("I'm sorry, my child, but you are quite small and I am quite large.");
				// Both flags must be set; with only one of the two planets joined, Saturn refuses
				// and stays at 1.
				if(GlobalScript.hasJoined(7) && GlobalScript.hasJoined(8))
				{
					conv.Add("Why you have quite a lot of planets with you!");
					conv.Add("One at a time, please!");
					conv.Add("I see. Phaeton said that? We must go to Jupiter at once!");
					// Saturn joins as index 6, the single flag Jupiter's recruiting branch checks.
					planetConversation["Saturn"] = 2;
					ConversationManager.atConvEnd = () => {
						GlobalScript.JoinPluto(6);
						GlobalScript.getPlayer().SendMessage("Detatch");
					};
				}
				else
				{
					conv.Add("I simply can't hear you well enough.");
					planetConversation["Saturn"] = 1;
				}
			}
			break;
		case 1:
			if(planetConversation["Phaeton"] == 0)
			{
				conv.Add("Is anyone there?");
				conv.Add("Oh, Pluto! I barely noticed you!");
				planetConversation["Saturn"] = 1;
			}
			else
			{
				conv.Add("Phaeton is saying what?");
				conv.Add("I'm sorry, my child, but you are quite small and I am quite large.");
				// The repeat visit skips the greeting and the two opening lines but applies the
				// same check on 7 and 8.
				if(GlobalScript.hasJoined(7) && GlobalScript.hasJoined(8))
				{
					conv.Add("Why you have quite a lot of planets with you!");
					conv.Add("One at a time, please!");
					conv.Add("I see. Phaeton said that? We must go to Jupiter at once!");
					planetConversation["Saturn"] = 2;
					ConversationManager.atConvEnd = () => {
						GlobalScript.JoinPluto(6);
						GlobalScript.getPlayer().SendMessage("Detatch");
					};
				}
				else
				{
					conv.Add("I simply can't hear you well enough.");
					planetConversation["Saturn"] = 1;
				}
			}
			break;
		}
		return conv.ToArray ();
	}
	/// <summary>
	/// Uranus and Neptune share the same check on indexes 1 and 2 (Venus and Earth) and join as 7
	/// and 8, the pair Saturn needs.
	/// </summary>
	public string[] UranusConversation () {
		List<string> conv = new List<string> ();
		switch (planetConversation ["Uranus"]) {
		case 0:
			conv.Add("Uranus: ZzZ...");
			if(planetConversation["Phaeton"] == 0)
			{
				conv.Add("*snore*");
				conv.Add("Huh? What? Leave an old thing like me alone!");
				planetConversation["Uranus"] = 1;
			}
			else
			{
				conv.Add("*snore*");
				conv.Add("Huh? What? Leave an old thing like me alone!");
				conv.Add("*yawn*");
				conv.Add("Must you prattle on so? About Phaeton, no less?");
				// Both Venus and Earth must have finished their recruiting conversations; either
				// one alone gives the refusal line and keeps the counter at 1.
				if(GlobalScript.hasJoined(1) && GlobalScript.hasJoined(2))
				{
					conv.Add("Oh, all the little ones are here. How novel!");
					conv.Add("Phaeton is planning to throw us into the sun?");
					conv.Add("I would like to see him try.");
					conv.Add("Still, it would be worth investigating.");
					conv.Add("I'll follow behind, at my own pace.");
					planetConversation["Uranus"] = 2;
					ConversationManager.atConvEnd = () => {
						// Index 7 is half of the pair that Saturn checks; Neptune's index 8 is the
						// other half.
						GlobalScript.JoinPluto(7);
						GlobalScript.getPlayer().SendMessage("Detatch");
					};
				}
				else
				{
					conv.Add("Leave me to my slumber.");
					planetConversation["Uranus"] = 1;
				}
			}
			break;
		case 1:
			if(planetConversation["Phaeton"] == 0)
			{
				conv.Add("*snore*");
				conv.Add("Huh? What? Leave an old thing like me alone!");
				planetConversation["Uranus"] = 1;
			}
			else
			{
				conv.Add("*yawn*");
				conv.Add("Must you prattle on so? About Phaeton, no less?");
				// Same check as case 0, reached once a first visit has refused.
				if(GlobalScript.hasJoined(1) && GlobalScript.hasJoined(2))
				{
					conv.Add("Oh, all the little ones are here. How novel!");
					conv.Add("Phaeton is planning to throw us into the sun?");
					conv.Add("I would like to see him try.");
					conv.Add("Still, it would be worth investigating.");
					conv.Add("I'll follow behind, at my own pace.");
					planetConversation["Uranus"] = 2;
					ConversationManager.atConvEnd = () => {
						GlobalScript.JoinPluto(7);
						GlobalScript.getPlayer().SendMessage("Detatch");
					};
				}
				else
				{
					conv.Add("Leave me to my slumber.");
					planetConversation["Uranus"] = 1;
				}
			}
			break;
		}
		return conv.ToArray ();
	}
	/// <summary>
	/// Neptune is built like Uranus: on a first visit after Phaeton has spoken, it gives five lines
	/// before the check and ten lines in total when Venus and Earth have both joined.
	/// </summary>
	public string[] NeptuneConversation () {
		List<string> conv = new List<string> ();
		switch (planetConversation ["Neptune"]) {
		case 0:
			conv.Add("Neptune: Oh, what's this?");
			if(planetConversation["Phaeton"] == 0)
			{
				conv.Add("My neighbor has blessed me with a visit!");
				conv.Add("I'm afraid I'm much to busy for anything you might bother me with.");
				planetConversation["Neptune"] = 1;
			}
			else
			{
				conv.Add("My neighbor has blessed me with a visit!");
				conv.Add("I'm afraid I'm much to busy for anything you might bother me with.");
				conv.Add("Oh, please don't bore me with tales of that silly Phaeton.");
				conv.Add("He gets in the way of my work, and just gawks at me.");
				// The refusal branch gives six lines in total and keeps Neptune at 1 for another
				// try.
				if(GlobalScript.hasJoined(1) && GlobalScript.hasJoined(2))
				{
					conv.Add("Into the sun? Him? He'll hurt himself trying.");
					conv.Add("What a waste of time this is.");
					conv.Add("But I suppose it would waste my efforts being pushed into the Sun.");
					conv.Add("An effort will be made by all, I am sure.");
					conv.Add("Though some more significantly than others.");
					planetConversation["Neptune"] = 2;
					ConversationManager.atConvEnd = () => {
						// Index 8 completes the pair that Saturn requires, together with Uranus's
						// 7.
						GlobalScript.JoinPluto(8);
						GlobalScript.getPlayer().SendMessage("Detatch");
					};
				}
				else
				{
					conv.Add("So unsightly!");
					planetConversation["Neptune"] = 1;
				}
			}
			break;
		case 1:
			if(planetConversation["Phaeton"] == 0)
			{
				conv.Add("My neighbor has blessed me with a visit!");
				conv.Add("I'm afraid I'm much to busy for anything you might bother me with.");
				planetConversation["Neptune"] = 1;
			}
			else
			{
				conv.Add("Oh, please don't bore me with tales of that silly Phaeton.");
				conv.Add("He gets in the way of my work, and just gawks at me.");
				if(GlobalScript.hasJoined(1) && GlobalScript.hasJoined(2))
				{
					conv.Add("Into the sun? Him? He'll hurt himself trying.");
					conv.Add("What a waste of time this is.");
					conv.Add("But I suppose it would waste my efforts being pushed into the Sun.");
					conv.Add("An effort will be made by all, I am sure.");
					conv.Add("Though some more significantly than others.");
					planetConversation["Neptune"] = 2;
					ConversationManager.atConvEnd = () => {
						GlobalScript.JoinPluto(8);
						GlobalScript.getPlayer().SendMessage("Detatch");
					};
				}
				else
				{
					conv.Add("So unsightly!");
					planetConversation["Neptune"] = 1;
				}
			}
			break;
		}
		// A counter of 2 matches no case, so a recruited Neptune returns an empty array.
		return conv.ToArray ();
	}
}
