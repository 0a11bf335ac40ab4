// The editor's part: the prefabs and the four scenes, with the fields the inspector would set; the art is blank named sprites.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the scenes as code. Register maps the four scene names to builder methods, which Engine
/// runs after clearing the previous scene. Each builder makes a Main Camera, the scene's scripts
/// and the objects those scripts read, and fills their public fields directly. Make places objects
/// relative to a parent, and Box gives them solid or trigger boxes. Prefab builds the shared
/// prefabs once, under a hidden holder, so CustomiseMenu and Game can both fetch Player and the
/// pick-ups by name. Art and Clip make empty assets that carry only a name, which is all that
/// printing shows.
/// </summary>
public static class Scenes
{
    static GameObject prefabs;

    public static void Register()
    {
        // Indexer assignment replaces any earlier entry, so Program.Start can call Register on
        // every restart without a duplicate-key error.
        Engine.Scenes["MainMenu"] = MainMenu;
        Engine.Scenes["CustomiseMenu"] = CustomiseMenu;
        Engine.Scenes["Game"] = Game;
        Engine.Scenes["GameEnd"] = GameEnd;
    }

    static void MainMenu()
    {
        MakeCamera();
        GameObject menu = new GameObject("Menu");
        menu.AddComponent<MenuScript>();
        menu.AddComponent<AudioSource>().clip = Clip("click", 0.3f);
    }

    static void CustomiseMenu()
    {
        MakeCamera();
        new GameObject("PlayerInput").AddComponent<PlayerInput>();
        GameObject menuObject = new GameObject("CustomiseMenuObject");
        CustomiseMenuScript menu = menuObject.AddComponent<CustomiseMenuScript>();
        menuObject.AddComponent<AudioSource>().clip = Clip("start", 0.5f);
        menu.playButton = Make("PlayButton", 0, -4, null, "play");
        menu.playerSpawner = new GameObject("PlayerSpawner").AddComponent<PlayerSpawner>();
        menu.playerSpawner.playerPrefab = Prefab("Player");
        menu.playerSpawner.shells = Art("shell", 3);
        menu.playerSpawner.bodies = Art("body", 3);
        ChooseSnailScript[] panels = Enumerable.Range(0, 4).Select(Panel).ToArray();
        menu.player1 = panels[0];
        menu.player2 = panels[1];
        menu.player3 = panels[2];
        menu.player4 = panels[3];
    }

    static ChooseSnailScript Panel(int playerId)
    {
        // Panels are 4 apart from x -6, so ids 0 to 3 give Panel1 to Panel4 at x -6, -2, 2 and 6.
        GameObject panel = Make("Panel" + (playerId + 1), -6 + 4 * playerId, 0, null, null);
        ChooseSnailScript choose = panel.AddComponent<ChooseSnailScript>();
        choose.playerId = playerId;
        choose.shells = Art("shell", 3);
        choose.snails = Art("body", 3);
        choose.timeBetweenDown = 0.3f;
        choose.timeBetweenAcross = 0.3f;
        choose.pressXToJoin = Make("PressXToJoin", 0, 0, panel, "pressXToJoin");
        choose.tick = Make("Tick", 0, 3, panel, "tick");
        // Tick and selector start hidden. Everything under the selector (its text, both sprites
        // and both arrow rows) is inactive in hierarchy with it, so printing, messages and
        // GameObject.Find skip them until the selector is switched on.
        choose.tick.SetActive(false);
        choose.selector = Make("Selector", 0, 0, panel, null);
        choose.selector.SetActive(false);
        choose.confirmedText = Make("ConfirmText", 0, -3, choose.selector, "pressXToConfirm");
        // Offsets are taken from the selector's position, so for Panel2 at x -2 the shell draws at
        // (-2, 1), the snail at (-2, -1) and the confirm text at (-2, -3).
        choose.shellRenderer = Make("Shell", 0, 1, choose.selector, "shell1").GetComponent<SpriteRenderer>();
        choose.snailRenderer = Make("Snail", 0, -1, choose.selector, "body1").GetComponent<SpriteRenderer>();
        choose.topArrows = Arrows("TopArrows", 1, choose.selector);
        choose.topArrows.selected = true;
        choose.bottomArrows = Arrows("BottomArrows", -1, choose.selector);
        return choose;
    }

    static SelectionArrows Arrows(string name, float y, GameObject selector)
    {
        SelectionArrows arrows = Make(name, 0, y, selector, null).AddComponent<SelectionArrows>();
        // Both arrows draw a sprite named arrow at x -1 and +1 from their row; arrowNormal and
        // arrowHighlighted are separate Sprite objects that share only a name with it.
        arrows.leftArrow = Make("Left", -1, 0, arrows.gameObject, "arrow").GetComponent<SpriteRenderer>();
        arrows.rightArrow = Make("Right", 1, 0, arrows.gameObject, "arrow").GetComponent<SpriteRenderer>();
        arrows.arrowNormal = Art("arrow");
        arrows.arrowHighlighted = Art("arrowHighlighted");
        return arrows;
    }

    static void Game()
    {
        MakeCamera();
        GameObject input = new GameObject("PlayerInput");
        input.AddComponent<PlayerInput>().debugText = Make("DebugText", -8, 4.5f, input, null).AddComponent<Text>();
        new GameObject("GameData").AddComponent<GameDataScript>();
        GameObject gameObj = new GameObject("GameObj");
        gameObj.tag = "GameObject";
        gameObj.AddComponent<GameObjScript>();
        new GameObject("SwitchToCustomise").AddComponent<SwitchToCustomise>();
        // PlayerSpawner finds the newest first, so the points are made from the last to the first
        float[,] spawnPoints = { { -6, -3.5f }, { 6, -3.5f }, { -5, 0 }, { 0, 2.5f } };
        for (int i = 3; i >= 0; i--)
        {
            Make("SpawnPoint" + i, spawnPoints[i, 0], spawnPoints[i, 1], null, null).tag = "PlayerSpawnPoint";
        }
        new GameObject("PlayerSpawnRenderer").AddComponent<PlayerSpawnRenderer>();
        // Platforms are non-trigger boxes without a Rigidbody2D, the kind Physics2D pushes bodies
        // out of. The floor is 24 wide and 1 high at y -5, so its top is at -4.5.
        Box(Make("Floor", 0, -5, null, "floor"), 24, 1, false).tag = "Platform";
        Box(Make("LedgeLeft", -5, -1.5f, null, "ledge"), 5, 0.5f, false).tag = "Platform";
        Box(Make("LedgeMiddle", 0, 1, null, "ledge"), 4, 0.5f, false).tag = "Platform";
        Box(Make("LedgeRight", 6, 3, null, "ledge"), 5, 0.5f, false).tag = "Platform";
        Box(Make("PortalTop", 8.2f, 4, null, "portal"), 1, 2, true).tag = "Portal";
        Box(Make("PortalBottom", 8.2f, -3.5f, null, "portal"), 1, 2, true).tag = "Portal";
        GameObject spawner = Make("PickUpSpawner", 0, 0, null, null);
        spawner.tag = "pickUpSpawner";
        PickUpSpawnManager manager = spawner.AddComponent<PickUpSpawnManager>();
        // Each point sits 0.5 above a platform top: floor -4.5 to -4, left ledge -1.25 to -0.75,
        // middle ledge 1.25 to 1.75, right ledge 3.25 to 3.75.
        float[,] pickUpPoints = { { -8, -4 }, { -2, -4 }, { 3, -4 }, { -5, -0.75f }, { 0, 1.75f }, { 5, 3.75f } };
        for (int i = 0; i < 6; i++)
        {
            manager.spawnPoints[i] = Make("PickUpPoint" + i, pickUpPoints[i, 0], pickUpPoints[i, 1], spawner, null);
        }
        manager.pickUps = new[] { "Acorn", "Grass", "Salt", "Slime", "Twig" }.Select(Prefab).ToArray();
    }

    static void GameEnd()
    {
        MakeCamera();
        new GameObject("PlayerInput").AddComponent<PlayerInput>();
        GameObject endMenu = new GameObject("EndMenu");
        EndMenuScript end = endMenu.AddComponent<EndMenuScript>();
        end.playerNameSprites = Art("player", 4);
        // The SpriteRenderer starts with no sprite, so Print lists nothing for playerName until a
        // sprite is set on it.
        end.playerName = Make("playerName", 0, 1, endMenu, null);
        end.playerName.AddComponent<SpriteRenderer>();
        endMenu.AddComponent<AudioSource>().clip = Clip("click", 0.3f);
    }

    static void MakeCamera()
    {
        GameObject camera = new GameObject("Main Camera");
        camera.AddComponent<Camera>();
        camera.AddComponent<AspectRatioEnforcer>();
    }

    // Prefabs are assets, not scene objects: they are made once, under an inactive holder that each scene load keeps
    static GameObject Prefab(string name)
    {
        // This bool test also catches a holder that Engine.Play has destroyed on a restart, and
        // then builds a fresh one, where a null check would not.
        if (!prefabs)
        {
            prefabs = new GameObject("Prefabs");
            // Being inactive keeps every prefab out of GameObject.Find, physics, messages and
            // printing; copies made by Instantiate get a null parent and so take part.
            prefabs.SetActive(false);
            // This marks the holder kept, so a scene load's sweep of root objects that are not
            // kept passes over it.
            Object.DontDestroyOnLoad(prefabs);
            MakePrefabs();
        }
        return prefabs.transform.Find(name).gameObject;
    }

    static void MakePrefabs()
    {
        // Bullets come in a fixed order: plain first, then the four pick-up kinds. Sprites use the
        // lower-cased name, so AcornBullet draws acornbullet. Gravity 0 with drag left at 0 keeps
        // their velocity constant.
        GameObject[] bullets = new[] { "Bullet", "AcornBullet", "GrassBullet", "SaltBullet", "SlimeBullet" }.Select(name =>
        {
            GameObject bullet = Box(Make(name, 0, 0, prefabs, name.ToLower()), 0.3f, 0.3f, true);
            bullet.AddComponent<Bullet>();
            bullet.AddComponent<Rigidbody2D>().gravityScale = 0;
            return bullet;
        }).ToArray();
        Box(Make("Acorn", 0, 0, prefabs, "acorn"), 0.5f, 0.5f, true).AddComponent<AcornBombsScript>();
        Box(Make("Grass", 0, 0, prefabs, "grass"), 0.5f, 0.5f, true).AddComponent<GrassScript>();
        Box(Make("Salt", 0, 0, prefabs, "salt"), 0.5f, 0.5f, true).AddComponent<SaltScript>();
        Box(Make("Slime", 0, 0, prefabs, "slime"), 0.5f, 0.5f, true).AddComponent<SlimeScript>();
        Box(Make("Twig", 0, 0, prefabs, "twig"), 0.5f, 0.5f, true).AddComponent<TwigScript>();

        // The player is a solid 1 by 1 box, so it lands on platforms; on the floor its centre
        // rests at y -4, half its height above the top.
        GameObject player = Box(Make("Player", 0, 0, prefabs, null), 1, 1, false);
        player.tag = "Plr";
        player.AddComponent<PlayerScript>().force = 200;
        PlayerHealthScript health = player.AddComponent<PlayerHealthScript>();
        health.blood = Make("blood", 0, 0, player, null).AddComponent<ParticleSystem>();
        health.cloop = Clip("cloop", 0.5f);
        SnailShooting shooting = player.AddComponent<SnailShooting>();
        GameObject turret = Make("turret", 0, 0.2f, player, null);
        shooting.turretSprite = Make("turretSprite", 0, 0, turret, "turret");
        shooting.turretSprite.AddComponent<Animator>();
        shooting.bulletExitPoint = Make("bulletExitPoint", 0, 0, turret, null);
        shooting.target = Make("target", 0, 0, turret, null);
        shooting.smokeParticleSystem = Make("smoke", 0, 0, turret, null).AddComponent<ParticleSystem>();
        shooting.bulletPrefabs = bullets;
        shooting.clip = Clip("shot", 0.2f);
        // With gravity scale 3 and drag 10, a fall settles where drag cancels gravity: 9.81 × 3 /
        // 10, about 2.94 units per second. Mass 5 divides every force and impulse given to
        // AddForce.
        Rigidbody2D body = player.AddComponent<Rigidbody2D>();
        body.mass = 5;
        body.drag = 10;
        body.gravityScale = 3;
        player.AddComponent<AudioSource>();
        Make("shell", 0, 0.2f, player, "shell1");
        Make("body", 0, -0.2f, player, "body1");
    }

    // An object at (x, y) from its parent's position, drawing the named sprite if one is given
    static GameObject Make(string name, float x, float y, GameObject parent, string sprite)
    {
        GameObject made = new GameObject(name);
        made.transform.parent = parent?.transform;
        // Parent is set first and world position second, so (x, y) is an offset from the parent's
        // position at that moment. A child then moves with its parent.
        made.transform.position = (parent ? parent.transform.position : new Vector3(0, 0, 0)) + new Vector3(x, y, 0);
        if (sprite != null)
        {
            made.AddComponent<SpriteRenderer>().sprite = Art(sprite);
        }
        return made;
    }

    static GameObject Box(GameObject boxed, float width, float height, bool isTrigger)
    {
        Collider2D box = boxed.AddComponent<Collider2D>();
        box.size = new Vector2(width, height);
        box.isTrigger = isTrigger;
        return boxed;
    }

    static Sprite Art(string name)
    {
        return new Sprite { name = name };
    }

    // Blank sprites named name1, name2 and so on
    static Sprite[] Art(string name, int count)
    {
        // Numbering starts at 1: Art("shell", 3) gives shell1, shell2 and shell3 at indexes 0 to
        // 2.
        return Enumerable.Range(1, count).Select(number => Art(name + number)).ToArray();
    }

    static AudioClip Clip(string name, float length)
    {
        return new AudioClip { name = name, length = length };
    }
}
