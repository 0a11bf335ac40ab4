using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class CustomiseMenuScript : MonoBehaviour
{

    public GameObject playButton;
    public bool playButtonVisible;
    public int playersConfirmed;
    public PlayerSpawner playerSpawner;
    
    public ChooseSnailScript player1;
    public ChooseSnailScript player2;
    public ChooseSnailScript player3;
    public ChooseSnailScript player4;
    bool startingGame = false;

    // Start is called before the first frame update
    void Start()
    {
        playButton.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        if (playersConfirmed >= 2)
        {
            playButton.SetActive(true);
            playButtonVisible = true;
        }
    }

    public void StartGame()
    {
        if (startingGame)
        {
            return;
        }
        startingGame = true;
        StartCoroutine(DelayStartGame());

    }

    // This is a bit hacky, but this pair of functions reads our
    // shell and body ids into our PlayerConfigurations and updates the player spawner
    // to have the correct player counts.
    
    // The fundamental problem is that we create our player CustomiseScripts at editor time
    // which prevents us creating PlayerConfigurations inside ChooseSnailScript.
    public void AssignSpawnChoices()
    {
        int id = 0;

        foreach (ChooseSnailScript selectionSnail in new ChooseSnailScript[]{
            player1, player2, player3, player4})
        {
            id++; // start at 1
            if (selectionSnail.confirmed)
            {
                PlayerConfiguration playerConf = new PlayerConfiguration();
                playerConf.id = id - 1;
                playerConf.shellID = selectionSnail.shellId;
                playerConf.bodyID = selectionSnail.snailId;
                playerConf.shouldSpawn = true;

                if (selectionSnail == player1)
                {
                    playerSpawner.player1 = playerConf;
                }

                if (selectionSnail == player2)
                {
                    playerSpawner.player2 = playerConf;
                }

                if (selectionSnail == player3)
                {
                    playerSpawner.player3 = playerConf;
                }

                if (selectionSnail == player4)
                {
                    playerSpawner.player4 = playerConf;
                }
                
                playerSpawner.amountOfPlayers++;
            }
        } 
    }

    IEnumerator DelayStartGame()
    {
        GetComponent<AudioSource>().Play();
        AssignSpawnChoices();
        yield return new WaitForSeconds(GetComponent<AudioSource>().clip.length);
        SceneManager.LoadScene("Game");
    }
}
