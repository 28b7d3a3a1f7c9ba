/*
 * Each test checks a rule under the jobs that JobTests covers. Three read ConverseStates directly
 * and one calls ConversationManager; the rest place the player by hand and run frames through
 * Play. Every test starts with a fresh load.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The rules the jobs rest on, where a fault would hide behind a job that still seems to work.
/// </summary>
public class RuleTests
{
    [Fact]
    public void ConversationsGreetOnceKeepRefusalsAtOneAndRepeatPhaeton()
    {
        Play.Load(Scenes.Level);
        Play.Run(1);
        // Each GetConversation call advances state, so Earth's greeting comes on the first call
        // only.
        Assert.Equal("Earth: Hmm? Oh, look, it's Pluto!", ConverseStates.GetConversation("Earth").First());
        Assert.Equal("Hanging out with the small planets for a cycle?", ConverseStates.GetConversation("Earth").First());

        // This first call uses up Phaeton's four lines. Every later call gives the same grumble
        // array.
        Assert.Equal(4, ConverseStates.GetConversation("Phaeton").Length);
        string[] grumble = ConverseStates.GetConversation("Phaeton");
        Assert.Equal("*grumble* *grumble* How dare they?", grumble.First());
        Assert.Equal(grumble, ConverseStates.GetConversation("Phaeton"));

        string[] refusal = ConverseStates.GetConversation("Venus");
        // Venus greets once, then repeats the same two-line refusal.
        Assert.Equal("Venus: Who's there? Why, it's little old Pluto, how are you getting along?", refusal.First());
        Assert.Equal("You're just being silly. Run along, now.", refusal.Last());
        Assert.Equal(new[] { "Phaeton? Why he's harmless!", "You're just being silly. Run along, now." },
            ConverseStates.GetConversation("Venus"));

        // Jupiter stays at 0 while it refuses, so its greeting comes every time.
        Assert.Equal(ConverseStates.GetConversation("Jupiter"), ConverseStates.GetConversation("Jupiter"));
        Assert.Equal("No one would dare approach me without consulting my subjects.", ConverseStates.GetConversation("Jupiter").Last());
    }

    [Fact]
    public void ConversationStaysOnItsFirstLineAndAnUnknownNameShowsNothing()
    {
        Play.LoadLevel();
        Text text = Play.Obj("ConversationText").GetComponent<Text>();
        // Ceres has no conversation here, so the panel stays closed.
        ConversationManager.RunConversation("Ceres", text);
        Play.Run(1);
        Assert.False(Play.Obj("ConversationPanel").activeSelf);

        Play.Approach("Mercury");
        // Pressing up on the first line changes nothing, and Up stays hidden.
        Play.Run(1, "Vertical=1");
        Play.Run(1);
        Assert.Equal("Mercury: Hey buddy, what are you doing way over here?", text.text);
        Assert.False(Play.Obj("Up").activeSelf);
        // The line changes on the held frame itself.
        Play.Run(1, "Vertical=-1");
        Assert.Equal("I know people look down on you 'cause you're small, but you should try making conversation anyway.", text.text);
    }

    [Fact]
    public void HitsWhileInvincibleDoNoDamage()
    {
        Play.LoadLevel();
        Transform pluto = Play.Obj("Pluto").transform;
        Play.HitAsteroid();
        float afterFirst = pluto.localScale.x;
        // The second hit comes 30 frames after the first and does no damage. A third hit 31 frames
        // later, 61 in all, does.
        Play.Run(29);
        Play.HitAsteroid();
        Assert.Equal(afterFirst, pluto.localScale.x);
        Play.Run(31);
        Play.HitAsteroid();
        Assert.True(pluto.localScale.x < afterFirst);
    }

    [Fact]
    public void DockingFromInsideAPlanetKeepsOneUnitBeyondItsScale()
    {
        Play.LoadLevel();
        Transform mercury = Play.Obj("Mercury").transform;
        // Starting one unit from Mercury's centre, a single frame docks the player and moves it
        // out to 5 units.
        Play.Player.position = mercury.position + new Vector3(1, 0, 0);
        Play.Run(1);
        Assert.True(GlobalScript.orbiting);
        Assert.InRange((Play.Player.position - mercury.position).magnitude, 4.99f, 5.01f);
    }

    [Fact]
    public void StepsIntoObstaclesAreRefusedOrSlideAndNoneGoPastMaxDistance()
    {
        Play.LoadLevel();
        Play.Player.position = new Vector3(0, 0, 339.2f);
        // One 0.5 step reaches 339.7. Each later step would end past the limit and is refused.
        Play.Run(5, "Vertical=1");
        Assert.InRange(Play.Player.position.z, 339.69f, 339.71f);

        // With the planets held still, only the player's own steps meet the asteroid. The player
        // sits outside the outermost ring, facing in, with nothing else near.
        GlobalScript.planetaryMovementEnabled = false;
        Transform rock = Play.Asteroids.Last();
        Transform pluto = Play.Obj("Pluto").transform;
        // The player is placed 1.2 units beyond the rock's surface, taken as half its scale from
        // the centre.
        Play.Player.position = rock.position + rock.position.normalized * (1.2f + rock.localScale.x / 2);
        Play.Player.LookAt(rock);
        Vector3 start = Play.Player.position;

        // The forward step brings the player no closer, yet the contact still shrinks Pluto.
        Play.Run(1, "Vertical=1");
        Assert.True((Play.Player.position - rock.position).magnitude >= (start - rock.position).magnitude);
        Assert.True(pluto.localScale.x < 1f);

        // The hits' push carries the player out by a twentieth over these two frames.
        Play.Run(1, "Vertical=1,Horizontal=1");
        // The forward part is refused while the half-unit strafe along right goes through.
        Assert.InRange((Play.Player.position - start - Play.Player.right * 0.5f).magnitude, 0f, 0.06f);
    }
}
