/*
 * Base pickup behaviour: the pickup pulses in size. When a snail with no active pickup touches it,
 * the pickup gives the snail its name, returns its spot to the spawn manager and destroys itself.
 */
using UnityEngine;

public class PickUpScript : MonoBehaviour

{

    public Sprite sprite;
    private Vector2 pos;
    public GameObject bullet;
    public float pickUpTime = 5f;
    private float minScale = 0.06f;
    public float activationTime;


    // Start is called before the first frame update
    void Start()
    {
        pos = transform.position;
    }

    // Update is called once per frame
    void Update()
    {
        // PingPong makes the scale swing between 0.06 and 0.085 at 0.03 per second, which takes
        // about 0.83 s each way.
        float scale = minScale + Mathf.PingPong(Time.time * 0.03f, 0.085f - minScale);
        transform.localScale = new Vector3(scale, scale, scale);
    }

    public string pickUpName = "";

    void OnTriggerEnter2D(Collider2D other)
    {
        PlayerScript player = other.GetComponent<PlayerScript>();
        SnailShooting snailS = other.GetComponent<SnailShooting>();
        Debug.Log("collided");

        
        // The && checks the tag first, so snailS is only read for objects tagged "Plr".
        if (other.gameObject.tag == "Plr" && snailS.pickUpActive == false)
        {
            player.pickUpName = pickUpName;
            PickUpSpawnManager pSM = GameObject.FindGameObjectWithTag("pickUpSpawner").GetComponent<PickUpSpawnManager>();
            pSM.availablePos.Add(transform.position);
            pSM.activePickUps -= 1;
            // Freeing a slot also pushes the next timed spawn back by timeGap.
            pSM.spawnTime += pSM.timeGap;
            activationTime = Time.time;
            Destroy(this.gameObject);
            snailS.pickUpActive = true;
        }
    }
}
