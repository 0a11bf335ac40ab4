/*
 * Main menu buttons. Quitting and playing each start a coroutine that plays this object's sound,
 * waits for the clip's length and then quits or loads the customise scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MenuScript : MonoBehaviour

{


    void Start()
    {
       
    }


    void Update()
    {
       
    }


    public void QuitGame()
    {
        StartCoroutine(DelayQuitGame());
    }

    public void PlayGame()
    {
        StartCoroutine(DelayPlayGame());
    }

    private IEnumerator DelayQuitGame()
    {
        GetComponent<AudioSource>().Play();
        // The clip length is read when the wait starts, so the action runs once the sound has
        // finished.
        yield return new WaitForSeconds(GetComponent<AudioSource>().clip.length);
        Application.Quit();
    }

    private IEnumerator DelayPlayGame()
    {
        GetComponent<AudioSource>().Play();
        yield return new WaitForSeconds(GetComponent<AudioSource>().clip.length);
        Application.LoadLevel("CustomiseMenu");
    }
}
