/*
 * Keeps the camera five units above target and one unit behind it along an eased yaw, facing
 * target each frame; rotate × deltaTime sets how much of the yaw gap closes per frame.
 */
using UnityEngine;

public class TopCamera : MonoBehaviour
{
    public Transform target;
    public float distance = 1.0f;
    public float height = 5.0f;
    public float rotate;

    public Transform tr;

    void Start()
    {
        tr = GetComponent<Transform>();

    }
    void Update()
    {
        float currYAngle = Mathf.LerpAngle(tr.eulerAngles.y, target.eulerAngles.y,
            rotate * Time.deltaTime);

        Quaternion rot = Quaternion.Euler(0, currYAngle, 0);

        tr.position = target.position
            - (rot * Vector3.forward * distance)
            + (Vector3.up * height);

        tr.LookAt(target);

    }
}
