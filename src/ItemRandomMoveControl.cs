using UnityEngine;

public class ItemRandomMoveControl : MonoBehaviour
{
    CreateCube script;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnTriggerEnter(Collider other)
    {
        //생성된 GameObject 파괴
        Destroy(this.gameObject);

        // The teleport happens on the next Player.Update, which takes a spot from
        // CreateCube.RandomLoc.
        other.gameObject.transform.BroadcastMessage("makeItRandomMove");


    }


}
