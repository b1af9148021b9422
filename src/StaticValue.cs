/// <summary>
/// The stage starts at 2, so the maze starts at 20 by 20; setSize sets both sides to stage times
/// ten.
/// </summary>
public static class StaticValue
{
    public static int stage = 2;
    public static int height = stage * 10;
    public static int width = height;

    public static void setSize()
    {
        height = stage * 10;
        width = height;
    }
}
