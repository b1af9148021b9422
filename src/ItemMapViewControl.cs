using UnityEngine;

public class ItemMapViewControl : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        Vector3 position;
        // The map camera is put 50 units up over the middle of the maze. z also uses width, which
        // is fine because height always equals width.
        position.x = StaticValue.width/2;
        position.y = 50;
        position.z = StaticValue.width/2;
        GameObject.Find("MapCamera").transform.position = position;
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnTriggerEnter(Collider other)
    {
        //생성된 GameObject 파괴
        Destroy(this.gameObject);

        // Any collider that enters destroys the item, enemies included.
        other.gameObject.transform.BroadcastMessage("makeItView");
    }

}
