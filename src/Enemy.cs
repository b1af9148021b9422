/*
 * Moves a NavMeshAgent enemy one maze cell at a time and loads scene "2" when it touches the
 * object named Player. Each frame it reads the Player's itemViewFlag: while that flag is set, the
 * agent holds its place; otherwise it picks a random open neighbouring cell from CreateCube's Maze
 * and makes that the destination. It needs scene objects named Player and GameObject, the latter
 * holding the CreateCube.
 */
using UnityEngine;

public class Enemy : MonoBehaviour
{
    CreateCube script;
    Transform target;
    NavMeshAgent agent;

    // Use this for initialization
    void Start()
    {
        agent = GetComponent<NavMeshAgent>();
        target = GameObject.Find("Player").transform;
        // Maze is read from this script every frame, so CreateCube must have built it before this
        // Update runs.
        script = GameObject.Find("GameObject").GetComponent<CreateCube>();
    }

    // Update is called once per frame
    void Update()
    {
        // While the map view pickup is active, the enemy freezes because its own position becomes
        // the destination.
        if (GameObject.Find("Player").GetComponent<Player>().itemViewFlag)
        {
            agent.SetDestination(this.transform.position);
        }
        else if (!GameObject.Find("Player").GetComponent<Player>().itemViewFlag)
        {
            // Further down, in the same frame, the chosen neighbour cell replaces this
            // destination.
            agent.SetDestination(target.position);
            int searchFlag = 1;
            // Each entry marks one direction as untried. The loop only ends once it picks an open
            // cell; the enemy's own cell is on the path, so at least one of its neighbours is open.
            int[] untried = new int[] { 1, 1, 1, 1 };

            // The neighbours are measured from the agent's simulated position, not from its
            // transform.
            Vector3 position = agent.nextPosition;
            Vector3 moveUp;
            moveUp.y = position.y;
            Vector3 moveDown;
            moveDown.y = position.y;
            Vector3 moveRight;
            moveRight.y = position.y;
            Vector3 moveLeft;
            moveLeft.y = position.y;


            // The neighbour cells are one unit up, down, right and left. Each is rounded to the
            // nearest cell before Maze is indexed.
            moveUp.x = position.x;
            moveUp.z = position.z + 1;
            moveDown.x = position.x;
            moveDown.z = position.z - 1;
            moveRight.x = position.x + 1;
            moveRight.z = position.z;
            moveLeft.x = position.x - 1;
            moveLeft.z = position.z;

            while (searchFlag == 1)
            {
                // Range with int bounds leaves out the top, so direction is 0 to 3, one value per
                // case.
                int direction = UnityEngine.Random.Range(0, 4);

                switch (direction)
                {
                    case 0:
                        // Maze is indexed [x, z] because CreateCube lays grid y out along world z.
                        if (untried[0] == 1 && script.Maze[Mathf.RoundToInt(moveUp.x), Mathf.RoundToInt(moveUp.z)] == 0)
                        {
                            agent.SetDestination(moveUp);
                            untried[0] = 0;
                            searchFlag = 0;
                        }
                        break;


                    case 1:
                        if (untried[1] == 1 && script.Maze[Mathf.RoundToInt(moveDown.x), Mathf.RoundToInt(moveDown.z)] == 0)
                        {
                            agent.SetDestination(moveDown);
                            untried[1] = 0;
                            searchFlag = 0;
                        }
                        break;


                    case 2:
                        if (untried[2] == 1 && script.Maze[Mathf.RoundToInt(moveRight.x), Mathf.RoundToInt(moveRight.z)] == 0)
                        {
                            agent.SetDestination(moveRight);
                            untried[2] = 0;
                            searchFlag = 0;
                        }
                        break;

                    case 3:
                        if (untried[3] == 1 && script.Maze[Mathf.RoundToInt(moveLeft.x), Mathf.RoundToInt(moveLeft.z)] == 0)
                        {
                            agent.SetDestination(moveLeft);
                            untried[3] = 0;
                            searchFlag = 0;
                        }
                        break;
                }
            }
        }
    }

    void OnTriggerEnter(Collider other)
    {
        // The object's name is compared, not its tag.
        if ("Player".Equals(other.name))
        {
            Application.LoadLevel("2");
        }
    }



}
