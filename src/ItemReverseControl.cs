using UnityEngine;

public class ItemReverseControl : MonoBehaviour {
    void Start ()
    {
    }
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnTriggerEnter(Collider other)
    {
        //생성된 GameObject 파괴
        Destroy(this.gameObject);

        // Player.makeItReverse flips the tilt axes until its timer runs out.
        other.gameObject.transform.BroadcastMessage("makeItReverse");
    }
}
