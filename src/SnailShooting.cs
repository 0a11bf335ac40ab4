using UnityEngine;

///<summary>
///Aims the turret with the right stick and fires bullets, choosing the bullet type from the active power-up.
///</summary>
public class SnailShooting : MonoBehaviour {

	public GameObject turretSprite;
	public GameObject bulletExitPoint;
	public ParticleSystem smokeParticleSystem;

	/// <summary>
	/// Index 0 is the default bullet and 1 to 4 follow the Acorn, Grass, Salt and Slime pick-ups,
	/// so the array must hold at least five prefabs.
	/// </summary>
	public GameObject[] bulletPrefabs = new GameObject[5];

	Animator turretAnimator;
	float turretRestingZPosition;
	GameObject turret;
	public bool pickUpActive = false;
	int bulletNum = 0;
	PlayerScript playerScript;
	PickUpScript pickUpScript;
	GameObject bullet;

	public AudioClip clip;

	public GameObject player;
	public GameObject target;

	float pickUpDuration = 7f;
	public float fireCooldown = 1f;
	float secondsBeforeNextFire = 0f;

	void Start()
	{
		turretAnimator = turretSprite.GetComponent<Animator>();
		turret = turretSprite.transform.parent.gameObject;
		// Captured once, this is the angle the turret returns to when not aiming.
		turretRestingZPosition = turret.transform.rotation.eulerAngles.z;

		playerScript = gameObject.GetComponent<PlayerScript>();
		pickUpScript = gameObject.GetComponent<PickUpScript>();

		player = this.gameObject;
	}

	void Update () 
	{
		// When no device is found the whole frame is skipped, so the fire cooldown and pick-up
		// timer pause too.
		var inputDevice = playerScript.inputManager.GetInputForPlayer(playerScript.playerConfiguration.id);

		if(inputDevice == null)
			return;

		var horizontal = inputDevice.rightStick.x;
		var vertical = inputDevice.rightStick.y;

		bool playerAiming = false;										// tells us if the player is aiming or not
		Vector3 target2dir = new Vector3(horizontal, vertical, turretSprite.transform.position.z);

		if(new Vector2(target2dir.x,target2dir.y).magnitude > 0.5f)
        {
			playerAiming = true;										// if the magnitude of the stick is greater than 0.5
		}																// the player is actually aiming. 

		target.transform.position = turretSprite.transform.position + target2dir;					// sets target position to an offset of the right stick

		turret.transform.up = turret.transform.position - target.transform.position;				// turret is always looking at the point that target is pointing to
																									// or the player is holding down the direction (0.5f threshold)
		turret.transform.rotation = Quaternion.Euler(new Vector3(0.0f,0.0f, playerAiming ? turret.transform.rotation.eulerAngles.z : turretRestingZPosition));       // constrains the rotation so it doesn't look towards target
																																								// on the vertical.


		if (secondsBeforeNextFire > 0)
		{
			secondsBeforeNextFire -= Time.deltaTime;
		}

		if(secondsBeforeNextFire <= 0 & playerAiming)							// if the cooldown on the projectiles has finished, and if the player is aiming 
		{
			Fire(target2dir);													// then fire!
		}

		if (pickUpActive)														// Counts down the BUFF time left for the player's pick-ups
		{
			pickUpDuration -= Time.deltaTime;

			if (pickUpDuration <= 0f)											// sets it back to false once the BUFF time is up. 
			{
				pickUpActive = false;
				playerScript.pickUpName = "";
				// Restores the full duration so the next pick-up starts with 7 seconds.
				pickUpDuration = 7f;
			}
		}
	}

	void Fire(Vector3 direction)											// fire function with direction input
    {
		// With the default cooldown of 1, this allows at most one shot per second.
		secondsBeforeNextFire = fireCooldown;								// reset the cooldown.

		turretAnimator.SetTrigger("firing");								// sets the firing animation
		gameObject.GetComponent<AudioSource>().PlayOneShot(clip);			// plays shooting sound off the player with shooting sound

		// An active pick-up with an unmatched name keeps the previous bulletNum.
		if (pickUpActive)													// makes sure the player has a pick-up active
		{
			if (playerScript.pickUpName == "Acorn")							// checks the string stored from pick-up name
			{
				bulletNum = 1;
			}
			else if (playerScript.pickUpName == "Grass")
			{
				bulletNum = 2;
			}
			else if (playerScript.pickUpName == "Salt")
			{
				bulletNum = 3;
			}
			else if (playerScript.pickUpName == "Slime")
			{
				bulletNum = 4;
			}
		}
		else
		{
			bulletNum = 0;
		}

		bullet = Instantiate(bulletPrefabs[bulletNum]);						// Instantiates the bullet with the bullet number given by the pick-up
		bullet.name = this.name + "bullet";									// names the bullet so it doesn't interfere with the player 
		bullet.transform.position = bulletExitPoint.transform.position;		// starts the bullet at the exit point on the gun

		// Gives the bullet a unit direction whatever the stick's tilt past 0.5.
		direction.Normalize();												// normalise the vector given as parameter to the function

		bullet.GetComponent<Bullet>().direction = direction;				// sets the bullet direction setup in Bullet.cs to the direction sent.
		bullet.GetComponent<Bullet>().sourcePlayer = playerScript.playerConfiguration.id;		// sets the player ID as the source

		if(playerScript.pickUpName == "Grass")
        {
			bullet.transform.up = target.transform.position - bullet.transform.position;		// points the grass bullet towards the target
		}

		smokeParticleSystem.Play();											// create particles on gun 
	}

}
