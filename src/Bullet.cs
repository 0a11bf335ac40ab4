/*
 * A projectile that moves by a fixed step each frame along direction and destroys itself after one
 * second. When it touches a player whose configuration id differs from sourcePlayer, it triggers
 * that player's splurge effect, takes 10 health and knocks them back along its path. Touching a
 * platform removes it at once.
 */
using UnityEngine;

public class Bullet : MonoBehaviour


{

    public Vector3 direction;
    public GameObject bulletSprite;
    public int sourcePlayer;
    private float damage = 10;


    // Start is called before the first frame update
    void Start()
    {
        Destroy(this.gameObject, 1);
    }

    // Update is called once per frame
    void Update()
    {
        // The step is not scaled by frame time, so a direction of (0.2, 0, 0) moves the bullet 0.2
        // units on every frame.
        transform.position += direction;
    }
   

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Plr")
        {
            // When the bullet's x minus the player's x is below 2, which includes every bullet
            // left of the player, the two colliders stop colliding from then on.
            if (gameObject.transform.position.x - collision.gameObject.transform.position.x < 2f)
            {
                Physics2D.IgnoreCollision(gameObject.GetComponent<Collider2D>(), collision.GetComponent<Collider2D>());
            }
            
            // hit a player but it wasn't yourself
            if (collision.GetComponent<PlayerScript>().playerConfiguration.id == sourcePlayer)
            {
                return;
            }
            PlayerHealthScript phs = collision.GetComponent<PlayerHealthScript>();
            phs.Splurge();
            phs.playerHealth -= damage;
            Rigidbody2D otherBody = collision.gameObject.GetComponent<Rigidbody2D>();
            // The knockback impulse is 100 times the per-frame step.
            otherBody.AddForce(direction * 100, ForceMode2D.Impulse);

        }
        if (collision.gameObject.tag == "Platform")
        {
            Destroy(gameObject);
        }
    }
}
