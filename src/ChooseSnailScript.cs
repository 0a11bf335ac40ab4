/*
 * Drives one player's slot on the snail customise screen from that player's controller, which
 * PlayerInput returns by playerId. Pressing X first joins the slot and then confirms it, adding
 * one to the menu's confirmed count. While joined and not yet confirmed, the left stick moves the
 * highlight between the shell row and the body row and cycles through that row's sprites.
 * CustomiseMenuScript later reads confirmed, shellId and snailId to build the spawn choices.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChooseSnailScript : MonoBehaviour

{


    public GameObject playerSnails;
    public GameObject playerShells;
    public Sprite[] snails;
    public Sprite[] shells;
    public GameDataScript gameDataScript;
    public CustomiseMenuScript customiseMenuScript;

    public int playerId;
    public int shellId;
    public int snailId;
    public bool confirmed;

    public PlayerInput inputManager;
    public PlayerInputData input;

    public GameObject pressXToJoin;
    public GameObject confirmedText;
    public GameObject tick;
    public bool playerJoined = false;
    public GameObject selector;
    public SelectionArrows topArrows, bottomArrows;
    public SpriteRenderer snailRenderer, shellRenderer;

    public float timeBetweenDown;
    private float downDebounce;
    public float timeBetweenAcross;
    private float acrossDebounce;

    private float xDebounce;

    // Start is called before the first frame update
    void Start() 
    {
        // Both objects are looked up by name, so each must exist in the scene under exactly that
        // name.
        inputManager = GameObject.Find("PlayerInput").GetComponent<PlayerInput>();
        customiseMenuScript = GameObject.Find("CustomiseMenuObject").GetComponent<CustomiseMenuScript>();
    }

    // Update is called once per frame
    void Update()
    {
        // Each timer counts down to zero or just below it, and an action is allowed only once its
        // timer is at or below zero.
        if (downDebounce > 0) downDebounce -= Time.deltaTime;
        if (acrossDebounce > 0) acrossDebounce -= Time.deltaTime;
        if (xDebounce > 0) xDebounce -= Time.deltaTime;
        input = inputManager.GetInputForPlayer(playerId);
        if (input == null)
        {
            return;
        }
        // Any player, joined or not, can press Options to start the game once the menu shows the
        // play button.
        if (input.optionIsPressed && customiseMenuScript.playButtonVisible == true)
        {
            customiseMenuScript.StartGame();
        }


        if (!playerJoined)
        {

            if (input == null)
            {
                return;
            }

            if (input.xIsPressed)
            {
                // The one-second delay stops the same held X press that joined the slot from
                // confirming it on the next frames.
                xDebounce = 1f;
                playerJoined = true;
                pressXToJoin.SetActive(false);
                selector.SetActive(true);
            }

        }
        else
        {
            // Once confirmed is set, this branch cannot run again, so each slot adds to
            // playersConfirmed at most once.
            if (input.xIsPressed && xDebounce <= 0 && !confirmed)
            {
                confirmed = true;
                customiseMenuScript.playersConfirmed += 1;
                pressXToJoin.SetActive(false);
                topArrows.gameObject.SetActive(false);
                bottomArrows.gameObject.SetActive(false);
                confirmedText.SetActive(false);
                tick.SetActive(true);
            }

            if (confirmed)
            {
                return;
            }

            // The stick must be pushed past 0.9 up or down. Both rows flip together, so with one
            // row selected at the start, exactly one stays highlighted.
            if ((input.leftStick.y > 0.9f) || (input.leftStick.y < -0.9f))
            {
                if (downDebounce <= 0)
                {
                    downDebounce = timeBetweenDown;
                    topArrows.selected = !topArrows.selected;
                    bottomArrows.selected = !bottomArrows.selected;
                }
            }

            if ((input.leftStick.x > 0.9f) || (input.leftStick.x < -0.9f))
            {
                if (acrossDebounce <= 0)
                {
                    acrossDebounce = timeBetweenAcross;

                    // The selected index wraps around: with 3 shells, moving right from shellId 2
                    // gives 3, which is reset to 0, and moving left from 0 gives 2.
                    if (topArrows.selected)
                    {
                        if (input.leftStick.x > 0.9f)
                        {
                            shellId += 1;
                            if (shellId >= shells.Length) shellId = 0;
                        }
                        if (input.leftStick.x < -0.9f)
                        {
                            shellId -= 1;
                            if (shellId < 0) shellId = shells.Length - 1;
                        }
                    }

                    if (bottomArrows.selected)
                    {
                        if (input.leftStick.x > 0.9f)
                        {
                            snailId += 1;
                            if (snailId >= snails.Length) snailId = 0;
                        }
                        if (input.leftStick.x < -0.9f)
                        {
                            snailId -= 1;
                            if (snailId < 0) snailId = snails.Length - 1;
                        }
                    }
                }

                // The sprites are refreshed only while the stick is held past 0.9 sideways, so a
                // change shows on the same frame it is made.
                shellRenderer.sprite = shells[shellId];
                snailRenderer.sprite = snails[snailId];
            }

        }
    }
}
