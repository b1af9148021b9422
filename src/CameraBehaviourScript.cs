/*
 * Keeps the camera distance units behind target and height units above it each frame, easing its
 * yaw toward target's by a rotate × deltaTime fraction, then turns it to face target.
 */
using UnityEngine;

public class CameraBehaviourScript : MonoBehaviour
{
    public Transform target;
    public float distance = 5.0f;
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
