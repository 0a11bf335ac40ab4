using UnityEngine;

public class PlayerSpawnRenderer : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void OnDrawGizmos()
    {
        foreach (GameObject point in GameObject.FindGameObjectsWithTag("PlayerSpawnPoint"))
        {
            Gizmos.DrawWireSphere(point.transform.position, 0.5f);
        }
    }
}
