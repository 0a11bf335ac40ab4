/*
 * Reads the player count once from PlayerSpawner and loads the GameEnd scene whenever that count
 * equals one.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameObjScript : MonoBehaviour
{

    public int players;
    public GameObject lifePrefab;
    public GameObject lifeSpawnPos;

    private void Start()
    {
        players = GameObject.Find("PlayerSpawner").GetComponent<PlayerSpawner>().amountOfPlayers;
    }

    void Update()
    {
        if (players == 1)
        {
            SceneManager.LoadScene("GameEnd");
        }
    }
}
