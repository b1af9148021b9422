using UnityEngine;

public class ItemDarkControl : MonoBehaviour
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

        // The message reaches every script on the touching collider and its children. The flag is
        // set only if the other object has a handler for it.
        other.gameObject.transform.BroadcastMessage("makeItDark");
    }
}
