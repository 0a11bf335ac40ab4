using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Serializable so each player's setup can be edited in the inspector.
/// </summary>
[System.Serializable]
public class PlayerConfiguration{
    public int id;
    public int bodyID;
    public int shellID;
    public bool shouldSpawn;
}


public class PlayerSpawner : MonoBehaviour

{
    public GameObject[] spawnPoints;
    public GameObject playerPrefab;
    
    public Sprite[] shells;
    public Sprite[] bodies;
    
    public PlayerConfiguration player1;
    public PlayerConfiguration player2;
    public PlayerConfiguration player3;
    public PlayerConfiguration player4;

    public int amountOfPlayers = 0;
    bool playersSpawned = false;
    
    

    // Start is called before the first frame update
    void Start()
    {
        // Survives scene loads so the chosen configurations reach the "Game" scene.
        DontDestroyOnLoad(this.gameObject);
    }

    public void FindSpawnPoints()
    {
        // FindGameObjectsWithTag returns an empty array when nothing is tagged, never null.
        spawnPoints = GameObject.FindGameObjectsWithTag("PlayerSpawnPoint");
        
        if (spawnPoints.Length == 0)
        {
            Debug.Log("No spawnpoints found!");
        }
    }

    public void SpawnPlayers()
    {
        // Each id indexes spawnPoints and forms the name "Player" + id. Ids must be below the
        // spawn point count.
        foreach (PlayerConfiguration pc in new PlayerConfiguration[] {player1, player2, player3, player4}) {
            if (pc.shouldSpawn) {
                // assume there is a spawn point exists for every player
                GameObject spawnPoint = spawnPoints[pc.id];
                GameObject p = Instantiate(playerPrefab);
                p.transform.position = spawnPoint.transform.position;
                p.name = "Player" + pc.id;
                // update the sprites

                var trans = p.transform;
                // The prefab needs "shell" and "body" children with SpriteRenderers. shellID and
                // bodyID index shells and bodies.
                var shellTrans = trans.Find("shell");
                
                shellTrans.GetComponent<SpriteRenderer>().sprite = shells[pc.shellID];
                trans.Find("body").GetComponent<SpriteRenderer>().sprite = bodies[pc.bodyID];

                var playerScript = p.GetComponent<PlayerScript>();
                playerScript.playerConfiguration = pc;
                
            }
        }
    }


    
    // Update is called once per frame
    
    void Update()
    {
        // IF WE'RE LOADED INTO THE GAME LEVEL
        if (SceneManager.GetActiveScene().name == "Game")
        {
            // The flag is set before spawning and never cleared here. Players spawn only on the
            // first "Game" frame this object sees.
            if (playersSpawned == false)
            {
                // WE'RE PROBABLY GOING TO NEED THOSE SPAWN POINTS
                if (spawnPoints.Length == 0)
                {
                    FindSpawnPoints();
                }

                // LETS NOT TO THAT AGAIN
                playersSpawned = true;

                // AND ON TOP OF THAT, LETS BRING THE TOYS
                SpawnPlayers();
            }
        }
    }
}
