using UnityEngine;

public class ItemFlyControl : MonoBehaviour
{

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

        // Player.makeItFly sets the flag, and the lift is applied in Player.Update.
        other.gameObject.transform.BroadcastMessage("makeItFly");


    }


}
