using UnityEngine;

public class EndBehaviourScript : MonoBehaviour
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

        // Matches on the GameObject name "Player", not on a tag.
        if ("Player".Equals(other.name))
        {
            // Raises the stage and resizes before reloading, because CreateCube reads StaticValue
            // in its Start.
            StaticValue.stage += 1;
            StaticValue.setSize();
            Application.LoadLevel("save");
            Destroy(this.gameObject);
        }
    }
}
