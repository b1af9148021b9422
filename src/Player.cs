/*
 * Moves the ball each frame, by tilt on Android or by click elsewhere, and runs five timed pickup
 * effects. Pickup scripts broadcast makeIt* messages, which play ItemSound and raise a flag;
 * Update then runs the matching during* method each frame until its timer runs out, and the method
 * then resets the timer to 1. Fly and map view replace normal steps: while flying, ignoreY is
 * skipped, and while the map view is on, moveBall is skipped, so the ball stays put while Enemy
 * halts too.
 */
using UnityEngine.SceneManagement;
using UnityEngine;

public class Player : MonoBehaviour
{
    //Item 조건 및 지속시간 변수
    bool movingToTarget, itemDarkFlag, itemRandomMoveFlag, itemFlyFlag, itemReverseFlag;
    /// <summary>
    /// Public because Enemy reads it to freeze enemies.
    /// </summary>
    public bool itemViewFlag;
    /// <summary>
    /// Each timer drops 0.005 per frame from 1, so an effect lasts about 200 frames rather than a
    /// fixed number of seconds.
    /// </summary>
    float itemDarkTime = 1f, itemFlyTime = 1f, itemReverseTime = 1f, itemViewTime = 1f; //Duration

    //카메라 타겟
    public Camera mCamera;
    /// <summary>
    /// Where the ball is heading; getPos hands this value to other scripts.
    /// </summary>
    public Vector3 targetPos;

    //Item 획득 시 사운드
    public AudioClip ItemSound;

    //Item 효과별 설정한 값
    Vector3 oriSize = new Vector3(0.7f, 0.7f, 0.7f);
    Vector3 oriLightPos = new Vector3(1f, 10f, 1f);
    /// <summary>
    /// Scales the tilt into a position offset: a tilt of 0.5 moves the goal by 1.5 units.
    /// </summary>
    int BallSpeed = 3;
    float GyroBallTimer = 0.1f;


    // Use this for initialization
    void Start()
    {
        targetPos = this.transform.position;
    }

    // Update is called once per frame
    void Update()
    {
     
        //items 5가지 및 공 움직임
        //pathMaze에 저장된 위치값에서 반환받아 현 캐릭터 위치를 바꿈
        if (itemRandomMoveFlag)
            duringRandomMove();

        //움직임이 반대로 되는 아이템 in Player
        if (itemReverseFlag)
            duringReverse();

        if (itemDarkFlag)
            duringDark();

        // Flying holds y at 1 each frame, so ignoreY, which forces y to 0, must not run at the
        // same time.
        if (itemFlyFlag)
            duringFlying();
        else
            ignoreY();

        // With the map view on, input is not processed, so the ball cannot be steered.
        if (itemViewFlag)
            duringView();
        else
            moveBall();

    }

    //other Script using
    public Vector3 getPos()
    {
        return targetPos;
    }


    //==================== 5가지 Item 및 기본 무빙 ===========================
    void duringReverse()
    {
        if (itemReverseTime > 0)
        {
            itemReverseTime = itemReverseTime - 0.005f;
        }
        else
        {
            itemReverseFlag = false;
            itemReverseTime = 1;
        }
    }

    void duringView()
    {
        if (itemViewTime > 0)
        {
            itemViewTime = itemViewTime - 0.005f;

            // Both cameras are switched every frame of the effect, not only when it starts.
            GameObject.Find("Main Camera").GetComponent<Camera>().enabled = false;
            GameObject.Find("MapCamera").GetComponent<Camera>().enabled = true;
        }
        else
        {
            itemViewFlag = false;
            itemViewTime = 1;
            GameObject.Find("Main Camera").GetComponent<Camera>().enabled = true;
            GameObject.Find("MapCamera").GetComponent<Camera>().enabled = false;
        }
    }

    void duringDark()
    {
        if (itemDarkTime > 0)
        {
            itemDarkTime = itemDarkTime - 0.005f;
            GameObject.Find("PlayerSpotlight").GetComponent<Light>().enabled = false;
        }
        else
        {
            itemDarkFlag = false;
            itemDarkTime = 1;
            GameObject.Find("PlayerSpotlight").GetComponent<Light>().enabled = true;
        }
    }

    void duringFlying()
    {
        if (itemFlyTime > 0)
        {
            itemFlyTime = itemFlyTime - 0.005f;
            Vector3 tmp = this.transform.position;
            tmp.y = 1f;
            this.transform.position = tmp;
        }
        else
        {
            itemFlyFlag = false;
            itemFlyTime = 1;
            // resetBall truncates x and z and drops y to 0, so (3.7, 1, 5.2) becomes (3, 0, 5).
            resetBall();
        }
    }

    /// <summary>
    /// Runs once: it jumps to a cell from RandomLoc and clears the flag at once. Cells handed to
    /// enemies, items or the end flag at setup were removed from that list.
    /// </summary>
    void duringRandomMove()
    {
        CreateCube script = GameObject.Find("GameObject").GetComponent<CreateCube>();

        //랜덤 위치를 반환받아 현재 위치를 그곳으로 바꿈
        Vector3 randomPos = script.RandomLoc();
        randomPos.y = 0;
        this.transform.position = randomPos;

        itemRandomMoveFlag = false;
    }


    //비행 아이템 중지에 따른 Ball 정상화
    void resetBall()
    {
        makeItLower();
    }

    void moveBall()
    {
        // The tilt offsets a copy of the position, targetPos eases toward it by a deltaTime × 2
        // fraction, and the ball then moves toward targetPos at up to 5 units per second.
        if (Application.platform == RuntimePlatform.Android)
        {
            Vector3 pos = this.transform.position;

            //공 움직임 반전 아이템 시
            if (itemReverseFlag)
            {
                // Reverse flips the sign on both axes.
                pos.x += -Input.acceleration.y * BallSpeed;
                pos.z += Input.acceleration.x * BallSpeed;
            } else
            {
                pos.x += Input.acceleration.y * BallSpeed;
                pos.z += -Input.acceleration.x * BallSpeed;
            }

            pos.y = 0;

            targetPos.x = Mathf.Lerp(targetPos.x, pos.x, Time.deltaTime * 2f);
            targetPos.z = Mathf.Lerp(targetPos.z, pos.z, Time.deltaTime * 2f);

            this.transform.localPosition = Vector3.MoveTowards(this.transform.position, targetPos, Time.deltaTime * 5f);


        }
        else
        {
            if (Input.GetMouseButtonUp(0))
            {
                // The target is the point on the click ray at the ball's distance from the mouse's
                // world point, flattened to y 0.
                Ray mRay = mCamera.ScreenPointToRay(Input.mousePosition);
                float distance = Vector3.Distance(this.transform.position, mCamera.ScreenToWorldPoint(Input.mousePosition));
                targetPos = mRay.GetPoint(distance);
                targetPos.y = 0;
                movingToTarget = true;
            }
        }

        // Once a click sets movingToTarget, the ball moves toward the target until it is within
        // 1e-6, then stops.
        if (movingToTarget)
        {
            this.transform.localPosition = Vector3.MoveTowards(this.transform.position, targetPos, Time.deltaTime * 5f);
            // Turns the ball each frame by the target's normalized position, read as Euler
            // degrees.
            this.transform.Rotate(targetPos.normalized);

            float distance = Vector3.Distance(this.transform.position, targetPos);
            if (distance < 0.000001f)
            {
                movingToTarget = false;
            }
        }

    }

    //Ball y값 고정시킴 
    void ignoreY()
    {
        Vector3 tmp = this.transform.position;
        tmp.y = 0;
        this.transform.position = tmp;
    }

    //Ball y값 다시 고정 단위가 소수점 1 => 놓치는 y값 0처리
    void makeItLower()
    {
        // Acts only when the ball is off the ground, as it is at the end of a flight.
        if (this.transform.position.y != 0)
        {
            Vector3 tmp = this.transform.position;
            tmp.x = (int)tmp.x;
            tmp.z = (int)tmp.z;
            tmp.y = 0;
            this.transform.position = tmp;
        }
    }

    void stopRotate()
    {
        Quaternion q = this.transform.rotation;
        q.x = 0;
        q.y = 0;
        q.z = 0;
        this.transform.rotation = q;
    }

    /// <summary>
    /// The makeIt* methods are reached through BroadcastMessage from the pickup scripts; a second
    /// pickup while an effect runs only sets the flag again and does not refill its timer.
    /// </summary>
    void makeItRandomMove()
    {
        AudioSource.PlayClipAtPoint(ItemSound, this.transform.position);
        itemRandomMoveFlag = true;
    }

    void makeItFly()
    {
        AudioSource.PlayClipAtPoint(ItemSound, this.transform.position);
        itemFlyFlag = true;
    }

    void makeItReverse()
    {
        AudioSource.PlayClipAtPoint(ItemSound, this.transform.position);
        itemReverseFlag = true;
    }

    void makeItDark()
    {
        AudioSource.PlayClipAtPoint(ItemSound, this.transform.position);
        itemDarkFlag = true;
    }

    void makeItView()
    {
        AudioSource.PlayClipAtPoint(ItemSound, this.transform.position);
        itemViewFlag = true;
    }


    //==================== 5가지 Item 및 기본 무빙 End ===========================
 

}
