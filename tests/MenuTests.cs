/*
 * Checks menu navigation by sending click commands as text to Program.Command and reading
 * Engine.scene after each one; each test first calls Program.Start(false).
 */
using UnityEngine;
using Xunit;

// The engine's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class MenuTests
{
    [Fact]
    public void ButtonsLeadWhereTheySay()
    {
        Program.Start(false);
        Program.Command("click 100 100");
        Assert.Equal("start", Engine.scene);
        Program.Command("click 400 370");
        Assert.Equal("direction", Engine.scene);
        Program.Command("click 650 520");
        Assert.Equal("direction2", Engine.scene);
        Program.Command("click 400 470");
        Assert.Equal("start", Engine.scene);
        // The same point as the previous click leads elsewhere, so where a click goes depends on
        // the current scene.
        Program.Command("click 400 470");
        Assert.Equal("save", Engine.scene);
    }

    [Fact]
    public void CaughtScreenLeadsToMenuAndMaze()
    {
        Program.Start(false);
        Engine.Load("2");
        Program.Command("click 400 420");
        Assert.Equal("save", Engine.scene);
        // Loaded again because the previous click left that screen.
        Engine.Load("2");
        Program.Command("click 400 470");
        Assert.Equal("start", Engine.scene);
    }
}
