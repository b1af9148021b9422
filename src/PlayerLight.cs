/*
 * Holds this object straight above target at height, 5 by default, since a distance of 0 cancels
 * the yaw offset, and turns it toward target each frame. Target must be assigned from outside this
 * script.
 */
using UnityEngine;

public class PlayerLight : MonoBehaviour
{
    public Transform target;
    public float height = 5.0f;
    public float distance = 0.0f;
    public float rotate = 0.0f;

    private Transform tr;

    // Use this for initialization
    void Start()
    {
        tr = GetComponent<Transform>();

    }

    // Update is called once per frame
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
