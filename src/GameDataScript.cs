using UnityEngine;
using UnityEngine.SceneManagement;

public class GameDataScript : MonoBehaviour
{


    public bool player0dead;
    public bool player1dead;
    public bool player2dead;
    public bool player3dead;
    public int playerCount;
    public PlayerSpawner playerSpawner;

    // Start is called before the first frame update
    void Start() 
    {
        playerSpawner = GameObject.Find("PlayerSpawner").GetComponent<PlayerSpawner>();
        playerCount = playerSpawner.amountOfPlayers;
        DontDestroyOnLoad(this.gameObject);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
