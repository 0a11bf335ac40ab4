using UnityEngine;

public class TwigScript : PickUpScript
{


    // Start is called before the first frame update
    void Start()
    {
        pickUpName = "Twig";
    }

}
