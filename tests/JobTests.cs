using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// One test for each job of the game, run through the scenes example/ builds.
/// </summary>
public class JobTests
{
    [Fact]
    public void LoadingMakesAsteroidRingsOverManyFramesThenFadesIn()
    {
        // Play.Load rather than LoadLevel, so the loading frames themselves can be watched.
        Play.Load(Scenes.Level);
        Text loading = Play.Obj("LoadingText").GetComponent<Text>();
        HashSet<string> lines = new HashSet<string>();
        HashSet<int> counts = new HashSet<int>();
        // The 600 frame cap means a load that never hands over control ends the loop, and the
        // later asserts then fail instead of the test hanging.
        for (int frame = 0; !GlobalScript.controlEnabled && frame < 600; frame++)
        {
            // While loading, the help stays hidden and the fade panel stays fully opaque.
            Assert.False(Play.Obj("HelpCanvas").activeSelf);
            Assert.Equal(1f, Play.Fade);
            Play.Run(1);
            lines.Add(loading.text);
            // More than 20 distinct counts shows the asteroids arrive a few per frame rather than
            // all at once.
            counts.Add(Play.Asteroids.Count());
        }
        Assert.True(lines.Count > 1);
        Assert.True(counts.Count > 20);
        foreach (string planet in Scenes.PlanetNames)
        {
            // Each active asteroid sits at least about 10 units inside or outside every planet's
            // orbit radius; 9.99 allows for float error.
            float orbit = Play.Obj(planet).transform.position.magnitude;
            Assert.All(Play.Asteroids, rock => Assert.True(Mathf.Abs(rock.position.magnitude - orbit) >= 9.99f));
        }

        Assert.True(GlobalScript.planetaryMovementEnabled);
        Assert.True(Play.Obj("HelpCanvas").activeSelf);
        // Sixty frames make one second, since the Mars test counts 120 frames as two. The fade is
        // therefore about half done after one second and finished by frame 121.
        Play.Run(60);
        Assert.InRange(Play.Fade, 0.4f, 0.6f);
        Play.Run(61);
        Assert.Equal(0f, Play.Fade);
    }

    [Fact]
    public void PlanetsAndAsteroidsCircleTheOriginAndSpin()
    {
        Play.LoadLevel();
        Transform mars = Play.Obj("Mars").transform;
        Vector3 start = mars.position;
        Quaternion spin = mars.rotation;
        Play.Run(120);
        // Two seconds at 0.44 degrees a second is 0.88 degrees, or 0.0154 radians, so the chord is
        // about 150 × 0.0154 ≈ 2.3 units.
        Assert.InRange(mars.position.magnitude, 149.99f, 150.01f);
        // 66 / 150 degrees a second for two seconds along a 150 unit radius.
        Assert.InRange((mars.position - start).magnitude, 2.2f, 2.4f);
        // The rotation changing shows spinning is separate from circling.
        Assert.NotEqual(spin, mars.rotation);
        Assert.All(Play.Asteroids.Select(rock => rock.GetComponent<OrbitScript>()), orbit =>
        {
            // Every asteroid's OrbitScript is checked: speed within 1 to 6.5, spin within ±500,
            // and its position on the radius named by its distance field.
            Assert.InRange(orbit.speed, 1f, 6.5f);
            Assert.InRange(orbit.rotateSpeed, -500f, 500f);
            Assert.InRange(orbit.transform.position.magnitude, orbit.distance - 0.01f, orbit.distance + 0.01f);
        });
    }

    [Fact]
    public void PlayerFliesForwardTurnsAndStrafes()
    {
        Play.LoadLevel();
        Play.Run(10, "Vertical=1");
        // Exact equality means the player starts at the origin and moves 0.5 a frame.
        Assert.Equal(new Vector3(0, 0, 5), Play.Player.position);
        // 45 frames of Mouse X turn the player to face +x. The next 10 forward frames then add 5
        // to x.
        Play.Run(45, "Mouse X=1");
        Play.Run(10, "Vertical=1");
        // Facing +x, Horizontal=-1 moves toward +z, so 4 frames at 0.5 take z from 5 to 7.
        Play.Run(4, "Horizontal=-1");
        Vector3 at = Play.Player.position;
        Assert.InRange(at.x, 4.99f, 5.01f);
        Assert.InRange(at.z, 6.99f, 7.01f);
    }

    [Fact]
    public void FlyingIntoAPlanetDocksAndDetatchPushesOutAndBlocksReDocking()
    {
        Play.LoadLevel();
        Transform mercury = Play.Obj("Mercury").transform;
        Play.Approach("Mercury");
        // Approach docks the player; docking shows OrbitHelp and opens the conversation.
        Assert.Same(mercury, Play.Player.GetComponent<OrbitBody>().targetBody);
        Assert.True(Play.Obj("OrbitHelp").activeSelf);
        Assert.True(Play.Obj("ConversationPanel").activeSelf);

        Vector3 offset = Play.Player.position - mercury.position;
        Play.Run(60);
        // With no input, the offset from Mercury stays fixed to 0.01 while Mercury moves, so the
        // player is carried along with it.
        Assert.InRange((Play.Player.position - mercury.position - offset).magnitude, 0f, 0.01f);
        Play.Run(30, "Mouse X=-1");
        Vector3 circled = Play.Player.position - mercury.position;
        // Mouse X while docked circles the player around Mercury at the same radius.
        Assert.InRange(circled.magnitude, offset.magnitude - 0.01f, offset.magnitude + 0.01f);
        Assert.InRange((circled - offset).magnitude, 3.7f, 3.9f);

        // One frame of Detatch leaves orbit and hides the help.
        Play.Run(1, "Detatch");
        Assert.False(GlobalScript.orbiting);
        Assert.False(Play.Obj("OrbitHelp").activeSelf);
        Play.Run(60);
        Assert.True((Play.Player.position - mercury.position).magnitude > 13f);

        // Re-docking is blocked 110 frames after Detatch (60 plus 50) but allowed by 125.
        // Play.Talk waits 125 frames for this reason.
        Play.Player.position = mercury.position + circled.normalized * 2f;
        Play.Run(50);
        Assert.False(GlobalScript.orbiting);
        Play.Run(15);
        Assert.True(GlobalScript.orbiting);
    }

    [Fact]
    public void ConversationPanelStepsThroughLinesAndClosesAtTheEnd()
    {
        Play.LoadLevel();
        Play.Approach("Phaeton");
        Text text = Play.Obj("ConversationText").GetComponent<Text>();
        Func<string, bool> mark = name => Play.Obj(name).activeSelf;
        Assert.Equal("Phaeton: They have mocked me long enough!", text.text);
        // On the first line, only the Down mark shows.
        Assert.Equal(new[] { false, true, false }, new[] { mark("Up"), mark("Down"), mark("End") });
        // Each step holds the key for one frame, then releases it for one frame before the next
        // press, as Play.Read does.
        Play.Run(1, "Vertical=-1");
        Play.Run(1);
        Assert.Equal("Slow though I am now, with the Sun's chariot, I shall surpass them all.", text.text);
        Assert.True(mark("Up"));
        Play.Run(1, "Vertical=1");
        Play.Run(1);
        Assert.Equal("Phaeton: They have mocked me long enough!", text.text);
        // Three more steps reach the fourth and last line, and the End mark shows.
        for (int i = 0; i < 3; i++)
        {
            Play.Run(1, "Vertical=-1");
            Play.Run(1);
        }
        Assert.Equal("A fitting sacrifice to my father, and to my future reign over the whole system.", text.text);
        Assert.True(mark("End"));
        bool ended = false;
        // Swapping atConvEnd lets the test see whether the end hook runs.
        ConversationManager.atConvEnd = () => ended = true;
        // Pressing down on the last line closes the panel and calls the hook.
        Play.Run(1, "Vertical=-1");
        Assert.False(Play.Obj("ConversationPanel").activeSelf);
        Assert.True(ended);

        Play.Run(1, "Detatch");
        Play.Run(125);
        Play.Approach("Phaeton");
        // After the re-dock delay, a second visit gives the repeating grumble line.
        Assert.Equal("*grumble* *grumble* How dare they?", text.text);
        ended = false;
        ConversationManager.atConvEnd = () => ended = true;
        // Leaving with Detatch closes the panel without calling atConvEnd.
        Play.Run(1, "Detatch");
        Play.Run(1);
        Assert.False(Play.Obj("ConversationPanel").activeSelf);
        Assert.False(ended);
    }

    [Fact]
    public void PlanetsJoinOnlyInTheirTurnOnceTalkedToAfterPhaeton()
    {
        Play.LoadLevel();
        Play.Talk("Mercury");
        // Talking to Mercury before Phaeton leaves it in the scene.
        Assert.True(Play.Obj("Mercury").activeSelf);
        Play.Talk("Phaeton");
        // Mars stays after Phaeton because Mercury, index 0, has not joined yet.
        Assert.Equal("But you are no warrior and I would be a fool to go it alone.", Play.Talk("Mars").Last());
        Assert.True(Play.Obj("Mars").activeSelf);

        Play.Approach("Mercury");
        Assert.Equal("I'll come with you, in case you need some help.", Play.Read().Last());
        // Joining hides the planet, marks its index joined and ends orbiting.
        Assert.False(Play.Obj("Mercury").activeSelf);
        Assert.True(GlobalScript.hasJoined(0));
        Assert.False(GlobalScript.orbiting);

        Play.Run(125);
        Play.Talk("Mars");
        // With Mercury in, Mars, index 3, now joins.
        Assert.False(Play.Obj("Mars").activeSelf);
        Assert.True(GlobalScript.hasJoined(3));
    }

    [Fact]
    public void AsteroidHitsShrinkPushAndSoundUntilThePlayerShatters()
    {
        Play.LoadLevel();
        Transform pluto = Play.Obj("Pluto").transform;
        // Console output is captured to hear the sound line. It is restored in finally so later
        // output is not swallowed if the hit throws.
        TextWriter console = Console.Out;
        StringWriter heard = new StringWriter();
        Console.SetOut(heard);
        try
        {
            Play.HitAsteroid();
        }
        finally
        {
            Console.SetOut(console);
        }
        Assert.Contains("[sound] AsteroidHit at volume 1", heard.ToString());
        // One hit shrinks Pluto to between 0.6 and 0.95 of its size.
        Assert.InRange(pluto.localScale.x, 0.6f, 0.95f);
        Vector3 hitAt = Play.Player.position;
        Play.Run(30);
        Assert.True((Play.Player.position - hitAt).magnitude > 0.1f);

        for (int frame = 1; GlobalScript.controlEnabled && frame < 1000; frame++)
        {
            // A hit every 61 frames falls outside the invincibility window that RuleTests
            // measures. The 1000 frame cap stops a player who never shatters.
            if (frame % 61 == 0)
                Play.HitAsteroid();
            else
                Play.Run(1);
        }
        Assert.False(GlobalScript.controlEnabled);
        // A fifth of at most 0.6, and a fifth again for each contact after.
        Assert.InRange(pluto.localScale.x, 0f, 0.12f);
        Play.Run(290);
        // The message is absent 290 frames after shattering and appears within the next 20.
        Assert.Null(Play.Obj("Message"));
        Assert.True(Play.RunUntil(() => Play.Obj("Message") != null, 20));
        Assert.StartsWith("Pluto shattered", Play.Obj("Message").GetComponent<Text>().text);
    }

    [Fact]
    public void RecruitingJupiterFliesPlutoIntoPhaetonAndCompletesTheGame()
    {
        Play.LoadLevel();
        // Recruits everyone before Jupiter; hasJoined(6) confirms one of them took index 6.
        foreach (string planet in new[] { "Phaeton", "Mercury", "Mars", "Venus", "Earth", "Uranus", "Neptune", "Saturn" })
            Play.Talk(planet);
        Assert.True(GlobalScript.hasJoined(6));
        GameObject phaeton = Play.Obj("Phaeton");
        Play.Approach("Jupiter");
        Play.Read();
        Assert.False(Play.Obj("Jupiter").activeSelf);
        // Jupiter, index 5, joins, and control is taken from the player.
        Assert.True(GlobalScript.hasJoined(5));
        Assert.False(GlobalScript.controlEnabled);

        Assert.True(Play.RunUntil(() => !phaeton.activeSelf, 600));
        // Once Phaeton hides, a Ceres clone exists.
        Transform ceres = Play.Obj("Ceres(Clone)").transform;
        // Ceres's orbit starts where it was put.
        Play.Run(1);
        // One frame on, it is within 0.5 of Phaeton's last position.
        Assert.InRange((ceres.position - phaeton.transform.position).magnitude, 0f, 0.5f);
        Assert.Equal(0.5f, Play.Obj("Pluto").transform.localScale.x);
        // The player gets an OrbitScript near ObliqueTarget.
        Assert.True(Play.RunUntil(() => Play.Player.GetComponent<OrbitScript>() != null, 600));
        Vector3 given = Play.Player.position;
        Assert.True((given - Play.Obj("ObliqueTarget").transform.position).magnitude < 0.5f);

        Play.Run(120);
        // It keeps its distance from the origin to 0.01 while circling.
        Assert.InRange(Play.Player.position.magnitude, given.magnitude - 0.01f, given.magnitude + 0.01f);
        // The orbit's plane holds its start and the x axis, so the player sinks as it circles.
        Assert.True(Play.Player.position.y < given.y - 0.02f);
        Assert.True(Play.RunUntil(() => Play.Obj("Message") != null, 600));
        Assert.StartsWith("Phaeton is gone", Play.Obj("Message").GetComponent<Text>().text);
    }

    [Fact]
    public void ReleasingDetatchInAnEndingLoadsTheMenu()
    {
        Play.Load("CompletedScene");
        Play.Run(1);
        // Holding Detatch does nothing; the release on the next frame loads the menu, which drops
        // the message and brings TitlePluto.
        Play.Run(1, "Detatch");
        Assert.NotNull(Play.Obj("Message"));
        Play.Run(1);
        Assert.Null(Play.Obj("Message"));
        Assert.NotNull(Play.Obj("TitlePluto"));
    }

    [Fact]
    public void ReleasingEscapeFreesTheCursorAndQuits()
    {
        Play.Load(Scenes.Level);
        Play.Run(1);
        // The first frame locks the cursor.
        Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
        bool quit = false;
        Action onQuit = () => quit = true;
        // The handler is removed before the asserts so it does not stay on the static event if one
        // fails.
        Application.quitting += onQuit;
        Play.Run(1, "Escape");
        // Pressing Escape alone does not quit; the release frame quits and unlocks the cursor.
        Assert.False(quit);
        Play.Run(1);
        Application.quitting -= onQuit;
        Assert.True(quit);
        Assert.Equal(CursorLockMode.None, Cursor.lockState);
    }

    [Fact]
    public void TitleBodySpinsAndCirclesItsTarget()
    {
        Play.Load("MainMenu");
        Transform body = Play.Obj("TitlePluto").transform;
        Transform sun = Play.Obj("TitleSun").transform;
        Vector3 start = body.position;
        Quaternion spin = body.rotation;
        Play.Run(61);
        // Sixty-one frames is about one second, so the chord is 2 × 10 × sin 15° ≈ 5.18 units.
        Assert.InRange((body.position - sun.position).magnitude, 9.99f, 10.01f);
        // 30 degrees a second around a radius of 10.
        Assert.InRange((body.position - start).magnitude, 5.1f, 5.3f);
        Assert.NotEqual(spin, body.rotation);
    }

    [Fact]
    public void PanelsFadeOrWaitThenShowTheNext()
    {
        Play.Load("MainMenu");
        GameObject splash = Play.Obj("SplashPanel");
        GameObject title = Play.Obj("TitlePanel");
        GameObject menu = Play.Obj("MenuPanel");
        Play.Run(31);
        // Thirty-one frames leave the splash at about half alpha.
        Assert.InRange(splash.GetComponent<CanvasGroup>().alpha, 0.45f, 0.55f);
        Play.Run(145);
        Assert.True(splash.activeSelf);
        // The splash holds through 176 frames and hides within 10 more. The title then holds 115
        // frames before the menu replaces it within 10.
        Assert.True(Play.RunUntil(() => !splash.activeSelf, 10));
        Assert.True(title.activeSelf);
        Play.Run(115);
        Assert.False(menu.activeSelf);
        Assert.True(Play.RunUntil(() => menu.activeSelf, 10));
        Assert.False(title.activeSelf);
    }

    [Fact]
    public void TheFirstMusicObjectOutlivesSceneLoads()
    {
        Play.Load("MainMenu");
        Play.Run(1);
        GameObject music = Play.Obj("Music");
        Play.Load(Scenes.Level);
        Play.Run(1);
        // Exactly one Music object exists after the level loads, and it is the menu's. The level's
        // copy does not survive.
        Assert.Same(music, Assert.Single(Engine.objects, go => go.name == "Music"));
    }

    [Fact]
    public void LabelsFaceAndGrowFromThePlayerAndMarkersFollowTheirPlanet()
    {
        Play.LoadLevel();
        Transform label = Play.Obj("MarsLabel").transform;
        Play.Run(20, "Mouse X=1");
        Play.Run(1);
        // After turning, one more frame aligns the label's forward with the player's within 0.001.
        Assert.InRange((label.forward - Play.Player.forward).magnitude, 0f, 0.001f);
        float near = label.localScale.x;
        // Backing away grows the label.
        Play.Run(10, "Vertical=-1");
        Assert.True(label.localScale.x > near);

        GameObject mars = Play.Obj("Mars");
        GameObject marker = Play.Obj("MarsMarker");
        Assert.Equal(mars.transform.position, marker.transform.position);
        // Joining index 3 hides Mars's marker. Showing Mars again does not bring it back, so the
        // marker follows the join state.
        GlobalScript.JoinPluto(3);
        Play.Run(1);
        Assert.False(marker.activeSelf);
        mars.SetActive(true);
        Play.Run(1);
        Assert.False(marker.activeSelf);
    }
}
