/*
 * Drives the maze the way a player would, through Program.Command and Program.Main, and checks the
 * results on scene objects: a click sends the ball toward a point, tilt moves it on Android,
 * cameras and lights follow, the view buttons swap cameras, and the back key quits. BareMaze
 * builds on MazeTests.Maze and destroys every object with a Collider except the ball, so that
 * enemies and items cannot interfere. Commands feed input into the shared Engine state and advance
 * frames, and the tests then read positions, enabled flags or printed output.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class ControlTests
{
    /// <summary>
    /// Opens the maze and takes out every item, enemy and the exit flag, so that only the ball moves.
    /// </summary>
    static GameObject BareMaze(bool android = false)
    {
        // Destroy only marks objects, and the Frame below removes them. Walls are left in place,
        // because the maze's wall prefabs get no Collider.
        GameObject ball = MazeTests.Maze(android);
        foreach (GameObject obj in Engine.Objects.Where(o => o.GetComponent<Collider>() != null && o != ball))
            MonoBehaviour.Destroy(obj);
        Engine.Frame();
        return ball;
    }

    /// <summary>
    /// The default tolerance is 0.01 units, and the message shows both vectors.
    /// </summary>
    static void Near(Vector3 expected, Vector3 actual, float within = 0.01f) =>
        Assert.True(Vector3.Distance(expected, actual) < within, expected + " is not " + actual);

    [Fact]
    public void ClickSendsTheBallTowardThePointUnderItWhereItStops()
    {
        GameObject ball = BareMaze();
        // A click at (600, 300) is right of the middle of the 800 by 600 screen and halfway down
        // it.
        Program.Command("click 600 300");
        Assert.True(ball.transform.position.x > 1);
        Program.Command("wait 60");
        // After 60 frames the ball should have stopped on its target.
        Near(new Vector3(3.54f, 0, 0.67f), ball.transform.position);
        Assert.Equal(ball.GetComponent<Player>().targetPos, ball.transform.position);

        Vector3 before = ball.transform.position;
        // x = 400 is the horizontal middle of the screen, so the ball keeps its x. A y near the
        // top gives a point farther along z.
        Program.Command("click 400 100");
        Program.Command("wait 60");
        Assert.Equal(before.x, ball.transform.position.x);
        Assert.True(ball.transform.position.z > before.z + 1);
    }

    [Fact]
    public void TiltMovesTheBallOnAndroidAndClicksDoNot()
    {
        GameObject ball = BareMaze(android: true);
        Program.Command("click 600 300");
        Program.Command("wait 30");
        // On Android the click is ignored, and the ball stays at its start (1, 0, 1).
        Assert.Equal(new Vector3(1, 0, 1), ball.transform.position);
        // An acceleration of (-1, 0, 0) should move the ball along +z and leave x unchanged.
        Program.Command("tilt -1 0");
        Program.Command("wait 10");
        Assert.Equal(1, ball.transform.position.x);
        Assert.True(ball.transform.position.z > 1.3f);
    }

    [Fact]
    public void CamerasAndLightsFollowTheBallAndTheFirstEnemy()
    {
        GameObject ball = MazeTests.Maze();
        Program.Command("click 600 300");
        Program.Command("wait 10");
        Vector3 at = ball.transform.position;
        // Each follower's expected offset from the ball, after ten frames of movement.
        foreach ((string name, Vector3 offset) in new[] { ("Main Camera", new Vector3(0, 5, -5)),
            ("TopCamera", new Vector3(0, 5, -1)), ("PersonCamera", new Vector3(0, 1, -1)), ("PlayerSpotlight", new Vector3(0, 5, 0)) })
        {
            Transform follower = GameObject.Find(name).transform;
            Near(at + offset, follower.position);
            // The follower's forward direction, turned by its rotation, should point at the ball.
            Near((at - follower.position).normalized, follower.rotation * Vector3.forward);
        }
        Vector3 enemy = GameObject.FindGameObjectWithTag("Enemy").transform.position;
        // The enemy light gets a looser tolerance of 0.1.
        Near(enemy + new Vector3(0, 5, 0), GameObject.Find("EnemySpotlight").transform.position, 0.1f);
    }

    [Fact]
    public void ViewButtonsSwapTheMainCameraAndBack()
    {
        BareMaze();
        string[] cameras = { "Main Camera", "TopCamera", "PersonCamera" };
        string On() => string.Join(", ", cameras.Where(c => GameObject.Find(c).GetComponent<Camera>().enabled));
        // A click at (450, 75) should leave Main Camera as the only camera on.
        Program.Command("click 450 75");
        Assert.Equal("Main Camera", On());
        // (600, 75) and (600, 125) hit the two view buttons. Pressing one toggles its camera, and
        // pressing the other switches straight across.
        Program.Command("click 600 75");
        Assert.Equal("TopCamera", On());
        Program.Command("click 600 75");
        Assert.Equal("Main Camera", On());
        Program.Command("click 600 125");
        Assert.Equal("PersonCamera", On());
        Program.Command("click 600 125");
        Assert.Equal("Main Camera", On());
        Program.Command("click 600 75");
        Program.Command("click 600 125");
        Assert.Equal("PersonCamera", On());
        Program.Command("click 600 75");
        Assert.Equal("TopCamera", On());
        Program.Command("click 600 75");
        Assert.Equal("Main Camera", On());
    }

    /// <summary>
    /// Screens are counted by their "scene: " headers. Main prints one screen at start and one
    /// after each command. Android back gives 1 + 1 = 2 screens, because quit ends the loop. On
    /// desktop, back does not quit, so back and the click give 3. On Android in the maze, the click
    /// and back give 3, and "wait 1" is never read.
    /// </summary>
    [Theory]
    [InlineData(true, "back\nclick 400 470\n", 2)]
    [InlineData(false, "back\nclick 400 470\n", 3)]
    [InlineData(true, "click 400 470\nback\nwait 1\n", 3)]
    public void BackKeyQuitsOnAndroidOnly(bool android, string input, int screens)
    {
        StringWriter output = new StringWriter();
        // Main reads the commands from stdin and writes the screens to stdout, so both are
        // redirected to strings.
        Console.SetOut(output);
        Console.SetIn(new StringReader(input));
        Program.Main(android ? new[] { "--android" } : new string[0]);
        Assert.Equal(screens, output.ToString().Split("scene: ").Length - 1);
    }
}
