/*
 * Runs the end screen. On start it works out the winner from the death flags that GameDataScript
 * carries over from the game scene. Each frame it shows that player's name sprite and watches the
 * active controller for replay or return to the main menu. Each choice plays this object's sound
 * and then loads the next scene once the clip has finished.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using InControl;

public class EndMenuScript : MonoBehaviour
{

    public GameDataScript gameDataScript;
    public int winningPlayer;
    public Sprite[] playerNameSprites;
    public GameObject playerName;
    public PlayerInput input;


    // Start is called before the first frame update
    void Start()
    {
        input = GameObject.Find("PlayerInput").GetComponent<PlayerInput>();
        gameDataScript = GameObject.Find("GameData").GetComponent<GameDataScript>();
        // Later checks overwrite earlier ones, so the highest-numbered living player wins. Players
        // 2 and 3 count only when playerCount is above their index. If none of the checks pass,
        // winningPlayer keeps the value it already had.
        if (!gameDataScript.player0dead)
        {
            winningPlayer = 0;
        }
        if (!gameDataScript.player1dead)
        {
            winningPlayer = 1;
        }
        if (gameDataScript.playerCount > 2 && !gameDataScript.player2dead)
        {
            winningPlayer = 2;
        }
        if (gameDataScript.playerCount > 3 && !gameDataScript.player3dead)
        {
            winningPlayer = 3;
        }
    }

    // Update is called once per frame
    void Update()
    {
        // The buttons are read from whichever device was used last, not from a particular player's
        // controller.
        InputDevice device = InputManager.ActiveDevice;

        if (device.Action1.IsPressed)
        {
           ReplayGame();
        }

        if (device.Action2.IsPressed)
        {
            ToMenu();
        }

        device.Vibrate(1, 1);

        // The sprite is set only when winningPlayer is below playerCount, and it is also an index
        // into playerNameSprites.
        for (int i = 0; i < gameDataScript.playerCount; i++)
        {
            if (winningPlayer == i)
            {
                playerName.GetComponent<SpriteRenderer>().sprite = playerNameSprites[i];
            }
        }
    }

    public void ReplayGame()
    {
        StartCoroutine(DelayReplayGame());
    }

    public void ToMenu()
    {
        StartCoroutine(DelayToMenu());
    }

    private IEnumerator DelayReplayGame()
    {
        GetComponent<AudioSource>().Play();
        yield return new WaitForSeconds(GetComponent<AudioSource>().clip.length);
        Application.LoadLevel("CustomiseMenu");
    }

    private IEnumerator DelayToMenu()
    {
        GetComponent<AudioSource>().Play();
        yield return new WaitForSeconds(GetComponent<AudioSource>().clip.length);
        Application.LoadLevel("MainMenu");
    }

}
