using UnityEngine;

public class SlimeScript : PickUpScript
{


    // Start is called before the first frame update
    void Start()
    {
        pickUpName = "Slime";
    }

}
