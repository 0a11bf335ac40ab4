/*
 * Checks a snail's health each frame. At zero or below, it destroys the snail, plays a sound,
 * lowers the player count on the "GameObject"-tagged object and sets that snail's dead flag in
 * GameData. The flag is chosen from the object name, which PlayerSpawner sets to "Player" plus the
 * id.
 */
using UnityEngine;

public class PlayerHealthScript : MonoBehaviour

{
    public float playerHealth = 50f;
    public GameDataScript gameDataScript;
    public ParticleSystem blood;

    public AudioClip cloop;

    void Start()
    {
        gameDataScript = GameObject.Find("GameData").GetComponent<GameDataScript>();
    }

    public void Splurge()
    {
        blood.Play();
    }

    void Update()
    {
        if (playerHealth <= 0)
        {
            // Destroy takes effect at the end of the frame, so the lines below still run this
            // frame.
            Destroy(this.gameObject);
            GetComponent<AudioSource>().PlayOneShot(cloop);
            GameObject.FindGameObjectWithTag("GameObject").GetComponent<GameObjScript>().players -= 1;
            if (gameObject.name == "Player0")
            {
                gameDataScript.player0dead = true;
            }
            if (gameObject.name == "Player1")
            {
                gameDataScript.player1dead = true;
            }
            if (gameObject.name == "Player2")
            {
                gameDataScript.player2dead = true; 
            }
            if (gameObject.name == "Player3")
            {
                gameDataScript.player3dead = true;
            }
        }
    }
}
