/*
 * Each frame, finds a Player-tagged object and gets its PickUpSpawnManager component.
 */
using UnityEngine;

public class PickUpEffects : MonoBehaviour

{
    void Update()
    {
        GameObject foundObject = GameObject.FindGameObjectWithTag("Player");
        PickUpSpawnManager pSM = foundObject.GetComponent<PickUpSpawnManager>();
    }
}
