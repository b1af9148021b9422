/*
 * Opens the maze at stage 2 through the menu and checks how it is built and how its pieces behave:
 * the shape of the maze, the five item kinds, the enemies and the exit flag. The helpers share the
 * static Engine and StaticValue state. Maze must run first, then Pick or FirstFrameHeld work on
 * the loaded "save" scene. Because placement is random, tests reload the scene until the case they
 * need appears. Tests that change the stage restore it to 2 afterward.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

public class MazeTests
{
    /// <summary>
    /// Opens the maze at stage 2 from the main menu and returns the ball.
    /// </summary>
    internal static GameObject Maze(bool android = false)
    {
        // The stage and the size derived from it are static, so they are reset before each maze is
        // built.
        StaticValue.stage = 2;
        StaticValue.setSize();
        Program.Start(android);
        // Command runs two frames, so the scene loaded by the click has already run its Start
        // before Find is called.
        Program.Command("click 400 470");
        return GameObject.Find("Player");
    }

    /// <summary>
    /// Instantiate names copies "name(Clone)", so only scene copies match and the hidden prefabs do
    /// not.
    /// </summary>
    internal static GameObject[] Named(string name) => Engine.Objects.Where(o => o.name == name + "(Clone)").ToArray();

    /// <summary>
    /// Reloads the maze until the item kind is placed, then moves the ball onto the one farthest from
    /// the enemies and runs the frame in which it is picked up.
    /// </summary>
    static GameObject Pick(string item)
    {
        // Gives up after 50 reloads. If the item never appears, Last below throws.
        for (int i = 0; i < 50 && Named(item).Length == 0; i++)
        {
            Engine.Load("save");
            Engine.Frame();
        }
        // Items are ordered by their distance to the nearest enemy, and Last takes the safest one.
        GameObject found = Named(item).OrderBy(o => Named("Enemy")
            .Min(e => Vector3.Distance(e.transform.position, o.transform.position))).Last();
        GameObject ball = GameObject.Find("Player");
        ball.transform.position = found.transform.position;
        ball.GetComponent<Player>().targetPos = found.transform.position;
        Engine.Frame();
        // The pickup should destroy the item within that single frame.
        Assert.DoesNotContain(found, Engine.Objects);
        return found;
    }

    /// <summary>
    /// Runs a new maze's first frame with the enemies held still, as under the map view, so that
    /// none eats an item beside it before the count.
    /// </summary>
    static void FirstFrameHeld()
    {
        Player player = GameObject.Find("Player").GetComponent<Player>();
        // The flag is held for exactly one frame and then cleared.
        player.itemViewFlag = true;
        Engine.Frame();
        player.itemViewFlag = false;
    }

    /// <summary>
    /// If the object has no Camera, the Light's enabled flag is read instead.
    /// </summary>
    static bool On(string name) => GameObject.Find(name).GetComponent<Camera>()?.enabled
        ?? GameObject.Find(name).GetComponent<Light>().enabled;

    [Fact]
    public void MazeIsATreeOfPathsWithEverythingOnThem()
    {
        Maze();
        Engine.Load("save");
        FirstFrameHeld();
        int[,] maze = CreateCube.Instance.Maze;
        Assert.Equal(new[] { 20, 20 }, new[] { maze.GetLength(0), maze.GetLength(1) });
        for (int i = 0; i < 20; i++)
            Assert.True(maze[i, 0] + maze[i, 19] + maze[0, i] + maze[19, i] == 4);

        // Every open cell is reached from (1, 1), and n open cells are joined by n - 1 links.
        var open = Enumerable.Range(0, 400).Select(i => (x: i % 20, z: i / 20)).Where(c => maze[c.x, c.z] == 0).ToList();
        // Each link is counted once, through its right or upper neighbour. The walled border keeps
        // x + 1 and z + 1 inside the array. A connected graph with n cells and n - 1 links is a
        // tree.
        int links = open.Count(c => maze[c.x + 1, c.z] == 0) + open.Count(c => maze[c.x, c.z + 1] == 0);
        Assert.Equal(open.Count - 1, links);
        // A depth-first flood fill from the start cell.
        var reached = new HashSet<(int, int)> { (1, 1) };
        var todo = new Stack<(int x, int z)>(reached);
        while (todo.Count > 0)
        {
            var (x, z) = todo.Pop();
            foreach (var next in new[] { (x + 1, z), (x - 1, z), (x, z + 1), (x, z - 1) })
                if (maze[next.Item1, next.Item2] == 0 && reached.Add(next))
                    todo.Push(next);
        }
        Assert.Equal(open.Count, reached.Count);

        var walls = Named("Wall").Concat(Named("SpecialWall")).ToArray();
        // There is one wall object for each wall cell.
        Assert.Equal(400 - open.Count, walls.Length);
        Assert.All(walls, w => Assert.Equal(1, maze[(int)w.transform.position.x, (int)w.transform.position.z]));
        // Special walls make up between a fortieth and a quarter of all walls. For example, 200
        // walls allow 5 to 50.
        Assert.InRange(Named("SpecialWall").Length, walls.Length / 40, walls.Length / 4);

        var placed = new[] { "Enemy", "EndFlag", "ItemFly", "ItemRandomMove", "ItemReverse", "ItemDark", "ItemMapView" }
            .SelectMany(Named).Select(o => o.transform.position).ToArray();
        // Stage 2 has two enemies, one flag and ten items.
        Assert.Equal(2 + 1 + 10, placed.Length);
        Assert.Equal(2, Named("Enemy").Length);
        Assert.Single(Named("EndFlag"));
        Assert.All(placed, p => Assert.Equal(0, maze[(int)p.x, (int)p.z]));
        Assert.DoesNotContain(placed, p => p.x == 1 && p.z == 1);
    }

    [Fact]
    public void FlyItemLiftsTheBallWithTheItemSoundThenLandsItOnACell()
    {
        Maze();
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        Vector3 cell = Pick("ItemFly").transform.position;
        // Removing the enemies from the list takes them out at once, rather than at the end of a
        // frame as Destroy would.
        Engine.Objects.RemoveAll(Named("Enemy").Contains);
        GameObject ball = GameObject.Find("Player");
        Assert.Contains("played ItemSound at " + cell, output.ToString());
        // The ball is placed off centre, at (0.4, 0.3) from the cell, to show that the landing
        // snaps it back.
        ball.transform.position = cell + new Vector3(0.4f, 0, 0.3f);
        // The ball should still be airborne at height 1 after 200 frames, and settled on the cell
        // after 2 more.
        Program.Command("wait 200");
        Assert.Equal(1, ball.transform.position.y);
        Program.Command("wait 2");
        Assert.Equal(cell, ball.transform.position);
    }

    [Fact]
    public void RandomMoveItemJumpsToAPathCell()
    {
        Maze();
        Pick("ItemRandomMove");
        Engine.Objects.RemoveAll(Named("Enemy").Contains);
        Engine.Frame();
        Vector3 at = GameObject.Find("Player").transform.position;
        Assert.Equal(0, CreateCube.Instance.Maze[(int)at.x, (int)at.z]);
        // The jump lands on a whole-numbered cell.
        Assert.Equal(at.x, MathF.Round(at.x));
    }

    [Fact]
    public void ReverseItemTurnsTheTiltFor200Frames()
    {
        Maze(android: true);
        float x = Pick("ItemReverse").transform.position.x;
        Engine.Objects.RemoveAll(Named("Enemy").Contains);
        GameObject ball = GameObject.Find("Player");
        // Tilt runs one frame. While the reverse effect lasts, +y acceleration moves the ball
        // toward smaller x. After 200 frames it moves toward larger x again.
        Program.Command("tilt 0 1");
        Assert.True(ball.transform.position.x < x);
        Program.Command("tilt 0 0");
        Program.Command("wait 200");
        x = ball.transform.position.x;
        Program.Command("tilt 0 1");
        Assert.True(ball.transform.position.x > x);
    }

    [Fact]
    public void DarkItemTurnsTheSpotlightOffFor200Frames()
    {
        Maze();
        Pick("ItemDark");
        Engine.Objects.RemoveAll(Named("Enemy").Contains);
        Program.Command("wait 200");
        Assert.False(On("PlayerSpotlight"));
        Program.Command("wait 2");
        Assert.True(On("PlayerSpotlight"));
    }

    [Fact]
    public void MapViewItemShowsTheMapAndHoldsEveryoneStill()
    {
        Maze();
        Pick("ItemMapView");
        GameObject ball = GameObject.Find("Player");
        Engine.Frame();
        // The map camera is set to (10, 50, 10), above the middle of the 20 by 20 maze.
        Assert.Equal(new Vector3(10, 50, 10), GameObject.Find("MapCamera").transform.position);
        // The positions are saved as text so they can be compared after 199 frames.
        string still = string.Join(" ", Named("Enemy").Append(ball).Select(o => o.transform.position));
        Program.Command("wait 199");
        Assert.True(On("MapCamera") && !On("Main Camera"));
        Assert.Equal(still, string.Join(" ", Named("Enemy").Append(ball).Select(o => o.transform.position)));
        Program.Command("wait 2");
        Assert.True(!On("MapCamera") && On("Main Camera"));
    }

    [Fact]
    public void EnemiesStepOnPathsEatItemsAndCatchTheBall()
    {
        GameObject ball = Maze();
        GameObject enemy = Named("Enemy")[0];
        var seen = new HashSet<Vector3>();
        for (int i = 0; i < 100; i++)
        {
            Engine.Frame();
            Vector3 at = enemy.transform.position;
            // The enemy's rounded cell must be open in every one of the 100 frames.
            Assert.Equal(0, CreateCube.Instance.Maze[Mathf.RoundToInt(at.x), Mathf.RoundToInt(at.z)]);
            seen.Add(at);
        }
        Assert.True(seen.Count > 5);

        GameObject item = Engine.Objects.First(o => o.name.StartsWith("Item"));
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        enemy.transform.position = item.transform.position;
        Program.Command("wait 2");
        Assert.DoesNotContain(item, Engine.Objects);
        Assert.True(On("Main Camera") && On("PlayerSpotlight"));
        // An enemy eating an item plays no sound and leaves the camera and light as they were.
        Assert.Equal("", output.ToString());

        enemy.transform.position = ball.transform.position;
        Program.Command("wait 2");
        // Catching the ball loads scene "2".
        Assert.Equal("2", Engine.scene);

        // A little below a cell's centre, an enemy still steps from that cell, even where the cells
        // below and left of it and of its lower and left neighbours are all walls.
        bool Walled((int x, int z) c, int[,] m) => c.x > 1 && c.z > 1 && m[c.x, c.z] == 0
            && m[c.x - 1, c.z] + m[c.x, c.z - 1] + m[c.x - 1, c.z - 2] + m[c.x - 2, c.z - 1] == 4;
        var cells = Enumerable.Range(0, 400).Select(i => (x: i % 20, z: i / 20));
        // i == 0 forces at least one reload, because the catch left scene "2" loaded instead of
        // the maze.
        for (int i = 0; i < 50 && (i == 0 || !cells.Any(c => Walled(c, CreateCube.Instance.Maze))); i++)
        {
            Engine.Load("save");
            Engine.Frame();
        }
        var cell = cells.First(c => Walled(c, CreateCube.Instance.Maze));
        // The enemy is placed 0.01 below and left of the cell centre.
        Named("Enemy")[0].transform.position = new Vector3(cell.x - 0.01f, 0, cell.z - 0.01f);
        // The frame runs on a task with a 5-second limit, so a frame that never ends fails the
        // test instead of hanging it.
        Assert.True(Task.Run(Engine.Frame).Wait(5000));
    }

    [Fact]
    public void ExitFlagLoadsTheNextStageBigger()
    {
        GameObject ball = Maze();
        ball.transform.position = Named("EndFlag")[0].transform.position;
        Engine.Frame();
        FirstFrameHeld();
        // Reaching the flag moves to stage 3, which has a 30 by 30 maze, three enemies and fifteen
        // items.
        Assert.Equal(3, StaticValue.stage);
        Assert.Equal(30, CreateCube.Instance.Maze.GetLength(0));
        Assert.Equal(3, Named("Enemy").Length);
        Assert.Equal(15, Engine.Objects.Count(o => o.name.StartsWith("Item")));
        // Stage 2 is restored because StaticValue is shared by every test.
        StaticValue.stage = 2;
        StaticValue.setSize();
    }
}
