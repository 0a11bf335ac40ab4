using UnityEngine;

public class SaltScript : PickUpScript
{


    // Start is called before the first frame update
    void Start()
    {
        pickUpName = "Salt";
    }
}
