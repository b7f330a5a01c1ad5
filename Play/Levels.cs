/*
 * Builds the two levels in code as plain GameObjects. Register puts a builder for each into the
 * scene list, and on a load the scene manager clears the old objects and calls one of them. Each
 * builder first lays the floor and side walls, then places the bird with its tuned PlayerControl
 * and icon objects, then the pickups, the walls and the door. Every object that needs a collider
 * is made by Box.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The two scenes in build order, built in code as the scene files would hold them. Floors' tops are
/// at y 0; every box is centred on its position.
/// </summary>
public static class Levels
{
    public static void Register()
    {
        // The build index follows the order of adding, so Level1 is 0 and Level2 is 1; the host's
        // LoadScene(0) and the Level1-only part of its state line rely on this.
        SceneManager.buildSettings.Add(("Level1", Level1));
        SceneManager.buildSettings.Add(("Level2", Level2));
    }

    private static void Level1()
    {
        Bounds();
        // A low ledge over the way, to bump into from below.
        Box("Ledge", "Wall", -2.5f, 2.5f, 2, 1, false);
        Bird();
        GameObject feather = Box("Feather", "Untagged", 4, 0.5f, 1, 1, true);
        // IsExist starts true; the host's state line reports the feather as used once this bool is
        // cleared.
        feather.AddComponent<Animator>().SetBool("IsExist", true);
        feather.AddComponent<FeatherControl>().plusCount = 2;
        // Centred at y 0.25 with height 0.5, the spikes rest on the floor, spanning y 0 to 0.5 and
        // x 9 to 11.
        Box("Spikes", "Danger", 10, 0.25f, 2, 0.5f, true);
        Box("Key", "Untagged", 16, 0.5f, 1, 1, true).AddComponent<KeyControl>();
        Door();
    }

    private static void Level2()
    {
        Bounds();
        Bird();
        GameObject spring = Box("Spring", "Untagged", 5, 0.25f, 1, 0.5f, true);
        spring.AddComponent<Animator>().SetBool("IsExist", true);
        spring.AddComponent<JumperControl>();
        // Higher than a plain jump lifts the bird.
        Box("HighWall", "Wall", 9, 3, 1, 6, false);
        Door();
    }

    private static void Bounds()
    {
        // The floor spans x -10 to 30 and y -1 to 0, so its top is y 0; the walls' inner faces are
        // at x -5 and 26, and the walls reach y 9.
        Box("Floor", "Wall", 10, -0.5f, 40, 1, false);
        Box("LeftWall", "Wall", -6, 4, 2, 10, false);
        Box("RightWall", "Wall", 27, 4, 2, 10, false);
    }

    private static void Door()
    {
        // Centred at y 1 with height 2, the door stands on the floor, clear of the right wall's
        // face at 26.
        GameObject door = Box("Door", "Untagged", 24, 1, 1, 2, true);
        door.AddComponent<Animator>();
        door.AddComponent<NextDoor>();
    }

    private static void Bird()
    {
        // The bird starts in the air at y 3. With a 1 by 1 collider it comes to rest with its
        // centre at y 0.5.
        GameObject bird = Box("Bird", "Player", 0, 3, 1, 1, false);
        bird.AddComponent<Rigidbody2D>();
        bird.AddComponent<Animator>();
        PlayerControl pc = bird.AddComponent<PlayerControl>();
        pc.jumpTimes = 1;
        pc.isInAir = true;
        pc.poseAccX = 0.5f;
        pc.noneAccX = 0.5f;
        pc.negaAccX = 1;
        pc.overAccX = 0.5f;
        pc.limitSpeedX = 5;
        pc.poseGlideAccX = 0.25f;
        pc.noneGlideAccX = 0.125f;
        pc.negaGlideAccX = 0.5f;
        pc.overGlideAccX = 0.25f;
        pc.glideLimitSpeedX = 3;
        pc.glideAccY = 0.375f;
        pc.overAccY = 1;
        pc.glideLimitSpeedY = -2;
        pc.poseAirAccX = 0.375f;
        pc.noneAirAccX = 0.25f;
        pc.negaAirAccX = 0.75f;
        pc.overAirAccX = 0.375f;
        pc.airAccY = 1;
        pc.airLimitSpeedY = -15;
        pc.spJumpSpeedY = 15;
        pc.spJumpFrames = 25;
        pc.jumpSpeedY = 10;
        pc.jumpFrames = 15;
        pc.preJumpFrames = 5;
        bird.AddComponent<ReLoad>();

        // Icons and No get no collider, because they are not made with Box.
        FeatherIconControl icons = new GameObject("Icons").AddComponent<FeatherIconControl>();
        icons.bird = bird.transform;
        icons.pc = pc;
        icons.icon1 = Icon(1);
        icons.icon2 = Icon(2);
        icons.icon3 = Icon(3);
        icons.no = new GameObject("No").AddComponent<Animator>();
    }

    private static Animator Icon(int iconId)
    {
        GameObject icon = new GameObject("Icon" + iconId);
        icon.AddComponent<FeatherIconAnim>().iconId = iconId;
        return icon.AddComponent<Animator>();
    }

    /// <summary>
    /// Positions are box centres, so a box resting on the floor has y equal to half its height. The
    /// object is live from construction, so the tests can call this mid-level to add a ceiling.
    /// </summary>
    public static GameObject Box(string name, string tag, float x, float y, float width, float height, bool isTrigger)
    {
        GameObject box = new GameObject(name);
        box.tag = tag;
        box.transform.position = new Vector3(x, y, 0);
        BoxCollider2D collider = box.AddComponent<BoxCollider2D>();
        collider.size = new Vector2(width, height);
        collider.isTrigger = isTrigger;
        return box;
    }
}
