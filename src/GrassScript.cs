using UnityEngine;

public class GrassScript : PickUpScript
{


    // Start is called before the first frame update
    void Start()
    {
        pickUpName = "Grass";
    }

}
