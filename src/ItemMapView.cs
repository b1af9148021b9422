using UnityEngine;

public class ItemMapView : MonoBehaviour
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

        // Turns the map view on through Player.makeItView.
        other.gameObject.transform.BroadcastMessage("makeItView");
    }

}
