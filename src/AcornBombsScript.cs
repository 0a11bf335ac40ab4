using UnityEngine;

public class AcornBombsScript : PickUpScript
{



    // Start is called before the first frame update
    void Start()
    {
        pickUpName = "Acorn";
    }
}
