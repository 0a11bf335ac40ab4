using UnityEngine;
using UnityEngine.SceneManagement;

public class SwitchToCustomise : MonoBehaviour {

	// Use this for initialization
	void Start ()
	{
		if(GameObject.Find ("PlayerSpawner") == null)
		{
			SceneManager.LoadScene ("CustomiseMenu");
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
