/*
 * Builds a grid maze on scene start, places wall objects on walled cells, then places enemies,
 * pickups and the end flag on open cells. GenerateMaze fills Maze with walls, carves passages from
 * cell (1,1) with a stack-driven random walk in CreateMaze, and records each open cell in
 * pathMazes. CreateEnemy, CreateItem and the end flag each remove the cell they use from
 * pathMazes, so no two of them start on the same cell; RandomLoc later draws from what is left.
 * Maze size and object counts come from StaticValue, so those values must be set before Start
 * runs.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using System;

public class CreateCube : MonoBehaviour
{
    public GameObject wall;
    public GameObject specialWall;

    public GameObject ItemFly;
    public GameObject ItemRandomMove;
    public GameObject ItemReverse;
    public GameObject ItemDark;
    public GameObject ItemMapView;

    public GameObject Enemy;
    public GameObject EndFlag;

    public int width;
    public int height;



    /// <summary>
    /// Indexed [x, y], where 1 is wall and 0 is open; Enemy reads these values to choose its moves,
    /// so their meanings must stay fixed.
    /// </summary>
    public int[,] Maze;

    /// <summary>
    /// Open cells in grid units, added with x in the outer loop and y in the inner one, so the last
    /// entry is the open cell with the largest x, and the largest y among those.
    /// </summary>
    List<Vector3> pathMazes;


    /// <summary>
    /// Cells to come back to when the walk reaches a dead end; carving stops once this is empty.
    /// </summary>
    Stack<Vector2> _tilesToTry;
    /// <summary>
    /// The four axis neighbours, shared by the neighbour search and the wall count.
    /// </summary>
    List<Vector2> offsets;
    System.Random rnd;



    int _width;
    int _height;
    Vector2 _currentTile;

    //아이템 개수  
    int itemCount;
    int enemyCount;

    //맵 정보 받아오기위해서?
    static CreateCube instance;

    public Vector2 CurrentTile
    {
        get { return _currentTile; }
        // Rejects cells on or past the border and cells whose x and y are both even; for width 20
        // this leaves x from 1 to 18.
        private set
        {
            if (value.x < 1 || value.x >= width - 1 || value.y < 1 || value.y >= height - 1)
                throw new System.ArgumentException("Exception : Not InSide");

            if (value.x % 2 != 1 && value.y % 2 != 1)
                throw new System.ArgumentException("Exception : Can't Make Maze");

            _currentTile = value;
        }
    }

    public static CreateCube Instance
    {
        get
        {
            return instance;
        }
    }

    /// <summary>
    /// The collections are made at construction, so they already exist when Start fills them.
    /// </summary>
    public CreateCube()
    {
        pathMazes = new List<Vector3>();
        _tilesToTry = new Stack<Vector2>();
        offsets = new List<Vector2>() {
                                    new Vector2(0, 1),
                                    new Vector2(0, -1),
                                    new Vector2(1, 0),
                                    new Vector2(-1, 0)
                                    };
        rnd = new System.Random();
    }


    void Awake()
    {
        // Instance returns whichever CreateCube ran Awake last.
        instance = this;
    }

    void Start()
    {
        // Size must be read before GenerateMaze, which allocates Maze from it.
        width = StaticValue.width;
        height = StaticValue.height;
        
        GenerateMaze();
        // Stage 2 gives 10 items and 2 enemies.
        itemCount = StaticValue.stage * 5;
        enemyCount = StaticValue.stage;
        // Enemies are placed before items, so they take the last cells of pathMazes and items pick
        // from the rest.
        CreateEnemy();
        CreateItem();
    }

    void GenerateMaze()
    {
        Maze = new int[width, height];
        for (int w = 0; w < width; ++w)
        {
            for (int h = 0; h < height; ++h)
            {
                Maze[w, h] = 1; //벽이 있는걸로
            }
        }

        // (1,1) is the first cell the setter accepts; pushing it lets the loop in CreateMaze start
        // and gives the walk a final cell to back up to.
        CurrentTile = Vector2.one;
        _tilesToTry.Push(CurrentTile);
        Maze = CreateMaze();

        // Each wall cell gets a wall object spaced by the prefab's scale, while open cells are
        // stored in unscaled grid units.
        for (int i = 0; i <= Maze.GetUpperBound(0); i++)
        {
            for(int j=0; j <= Maze.GetUpperBound(1); j++)
            {
                if (Maze[i,j] == 1)
                {
                    // NextDouble returns a value in [0, 1), so roughly one wall in ten uses
                    // specialWall.
                    if (rnd.NextDouble() <= 0.1)
                    {
                        Instantiate(specialWall, new Vector3(i * specialWall.transform.localScale.x, 0.0f, j * specialWall.transform.localScale.y), Quaternion.identity);
                    }
                    else
                    {
                        Instantiate(wall, new Vector3(i * wall.transform.localScale.x, 0.0f, j * wall.transform.localScale.y), Quaternion.identity);
                    }
                    
                }
                else if(Maze[i,j] == 0)
                {
                    pathMazes.Add(new Vector3(i , 0.0f, j ));
                }
            }
        }
    }

    void CreateEnemy()
    {
        for(int i=0; i<enemyCount; i++)
        {
            // Taking from the end puts enemies on the open cells with the largest x.
            Vector3 location = pathMazes[pathMazes.Count - 1];
            pathMazes.RemoveAt(pathMazes.Count - 1);
            Instantiate(Enemy, new Vector3(location.x, 0.0f, location.z), Quaternion.identity);
        }    
        
    }

    void CreateItem()
    {
        for (int i = 0; i < itemCount; i++)
        {
            // Draws an index below (width - 1) * (height - 1), which is 0 to 360 for a 20 by 20
            // maze, and redraws until it is inside the list and is not cell (1,1).
            int ran = UnityEngine.Random.Range(0, (width - 1) * (height - 1));

            while (ran >= pathMazes.Count || (pathMazes[ran].x == 1 && pathMazes[ran].z == 1))
            {
                ran = UnityEngine.Random.Range(0, (width - 1) * (height - 1));
            }

            // Range with int bounds leaves out the upper bound, so 5 gives all five kinds, 0 to 4.
            int itemKind = UnityEngine.Random.Range(0, 5);

            // Each case removes its cell from pathMazes, so no later item or the end flag can use
            // it.
            switch (itemKind)
            {
                case 0:
                    Vector3 location = pathMazes[ran];
                    pathMazes.RemoveAt(ran);
                    Instantiate(ItemRandomMove, new Vector3(location.x, 0.0f, location.z), Quaternion.identity);
                    break;

                case 1:
                    location = pathMazes[ran];
                    pathMazes.RemoveAt(ran);
                    Instantiate(ItemFly, new Vector3(location.x, 0.0f, location.z), Quaternion.identity);
                    break;

                case 2:
                    location = pathMazes[ran];
                    pathMazes.RemoveAt(ran);
                    Instantiate(ItemMapView, new Vector3(location.x, 0.0f, location.z), Quaternion.identity);
                    break;

                case 3:
                    location = pathMazes[ran];
                    pathMazes.RemoveAt(ran);
                    Instantiate(ItemReverse, new Vector3(location.x, 0.0f, location.z), Quaternion.identity);
                    break;

                case 4:
                    location = pathMazes[ran];
                    pathMazes.RemoveAt(ran);
                    Instantiate(ItemDark, new Vector3(location.x, 0.0f, location.z), Quaternion.identity);
                    break;

                default:
                    Debug.Log("" + i);
                    break;
            }

            
        }

        //종료지점 생성
        Vector3 endLocation = pathMazes[pathMazes.Count - 1];
        // The end flag takes whatever is last in the list once enemies and items have removed
        // their cells.
        pathMazes.RemoveAt(pathMazes.Count - 1);
        Instantiate(EndFlag, new Vector3(endLocation.x, 0.0f, endLocation.z), Quaternion.identity);
    }
  
    /// <summary>
    /// Each pass opens CurrentTile; if a neighbour can be carved, the walk saves the current cell
    /// and moves to a random neighbour, otherwise it backs up to the most recently saved cell. The
    /// start cell must already be on the stack.
    /// </summary>
    public int[,] CreateMaze()
    {
        while (_tilesToTry.Count > 0)
        {
            Maze[(int)CurrentTile.x, (int)CurrentTile.y] = 0;
            List<Vector2> validNeighbors = GetValidNeighbors(CurrentTile);

            if (validNeighbors.Count > 0)
            {
                _tilesToTry.Push(CurrentTile);
                CurrentTile = validNeighbors[rnd.Next(validNeighbors.Count)];
            }
            else
            {
                CurrentTile = _tilesToTry.Pop();
            }
        }

        return Maze;
    }

    /// <summary>
    /// A neighbour qualifies when not both coordinates are even, it is still a wall, and exactly
    /// three of its neighbours are walls, so the center is its only open side and no new cell opens
    /// beside a second open one.
    /// </summary>
    List<Vector2> GetValidNeighbors(Vector2 centerTile)
    {
        List<Vector2> validNeighbors = new List<Vector2>();
        foreach (Vector2 offset in offsets)
        {
            Vector2 tileToCheck = new Vector2(centerTile.x + offset.x, centerTile.y + offset.y);

            if (tileToCheck.x % 2 != 1 && tileToCheck.y % 2 != 1)
                continue;

            if (Maze[(int)tileToCheck.x, (int)tileToCheck.y] != 1)
                continue;

            if (!HasThreeWallsIntact(tileToCheck))
                continue;

            //3개벽이 남아있어 방향이 중심에서 검색한다면 true => valide
            validNeighbors.Add(tileToCheck);
        }

        return validNeighbors;
    }

    /// <summary>
    /// Only in-bounds neighbours are counted, so a border cell, whose at most three neighbours
    /// include the open center, reaches two walls at most and is never chosen; this keeps the
    /// border out of the CurrentTile setter.
    /// </summary>
    private bool HasThreeWallsIntact(Vector2 tileToCheck)
    {
        int intactWallCounter = 0;

        foreach (Vector2 offset in offsets)
        {
            Vector2 neighbour = new Vector2(tileToCheck.x + offset.x, tileToCheck.y + offset.y);

            if (!IsInside(neighbour))
                continue;

            if (Maze[(int)neighbour.x, (int)neighbour.y] == 1)
                intactWallCounter++;
        }

        return (intactWallCounter == 3);
    }

    bool IsInside(Vector2 p)
    {
        return (p.x >= 0 && p.y >= 0 && p.x < width && p.y < height);
    }

    //저장된 pathMaze들에서 랜덤으로 하나 뽑음
    public Vector3 RandomLoc()
    {
        // Uses the same redraw loop as item placement but leaves the cell in the list, so repeated
        // calls can return the same cell.
        int ran = UnityEngine.Random.Range(0, (width - 1) * (height - 1));
        while (ran >= pathMazes.Count)
        {
            ran = UnityEngine.Random.Range(0, (width - 1) * (height - 1));
        }
        Vector3 location = pathMazes[ran];
        location.y = 0;
        Debug.Log("Posx : "+location.x + " Posz : "+ location.z);
        return location;
    }


}
