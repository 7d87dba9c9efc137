// The start, playing Unity's part: builds Level1 in code, plays frames on typed input and clicks the
// end screens' buttons. Its arguments are the enemy's waypoints, "x,y,z" each.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

// The objects of the level now in play, replaced each time Level1 runs; nearEnemy and nearTarget
// record whether the player was within range at the end of the last frame, so Touch can tell a new
// approach from staying close.
GameObject player, eye, enemy, target;
bool nearEnemy = false, nearTarget = false;
// The scene is recorded as Level1 before any object exists, so the frame loop's scene check passes
// from the first command.
SceneManager.LoadScene("Level1");
Level1();
// Reading stops at the end of input, or once Application.Quit has set the quitting flag.
for (string line; !Application.quitting && (line = Console.ReadLine()) != null;)
{
    // Each line is a command split on spaces: "slope D" tilts the ground normal by D degrees about
    // x, "quit", "retry", or otherwise "N V H MX MY", which runs N frames with the four axis
    // values; for example, "50 1 0 0 0" walks forward with Vertical at 1 for 50 frames.
    string[] w = line.Split(' ');
    if (w[0] == "slope")
        Physics.ground = Quaternion.Euler(float.Parse(w[1]), 0, 0) * Vector3.up;
    else if (w[0] == "quit")
        new GameObject().AddComponent<UIManager>().QuitGame();
    else if (w[0] == "retry")
    {
        new GameObject().AddComponent<UIManager>().RetryLevel1();
        Level1();
    }
    else
    {
        string[] axes = { "Vertical", "Horizontal", "Mouse X", "Mouse Y" };
        for (int i = 0; i < 4; i++)
            Input.axes[axes[i]] = float.Parse(w[i + 1]);
        // Frames stop early once the active scene is no longer Level1, so nothing updates after a
        // scene change.
        for (int frame = int.Parse(w[0]); frame > 0 && SceneManager.activeScene == "Level1"; frame--)
        {
            // The clock steps first and resumes the coroutines that are due, then the player and
            // enemy update, and the trigger checks see the positions after both have moved.
            Time.Step();
            player.SendMessage("Update");
            enemy.SendMessage("Update");
            Touch(enemy, ref nearEnemy);
            Touch(target, ref nearTarget);
        }
        // The eye's local rotation is composed with the player's rotation here, because the stub
        // does not link them; (0,0,1) is the forward direction.
        Vector3 look = player.transform.rotation * eye.transform.localRotation * new Vector3(0, 0, 1);
        Console.WriteLine($"player {player.transform.position} looking {look} enemy {enemy.transform.position} cursor {Cursor.lockState}");
    }
}

void Level1()
{
    Physics.ground = Vector3.up;
    player = Place("Player", 0, 1, 0);
    player.AddComponent<CharacterController>();
    player.AddComponent<FirstPersonController>();
    player.AddComponent<Player>();
    eye = new GameObject();
    eye.AddComponent<Camera>();
    player.transform.children.Add(eye.transform);
    enemy = Place("Enemy", 0, 1, 10);
    enemy.AddComponent<Collider>();
    // Each argument such as "3,1,5" becomes an untagged object at (3,1,5), and its transform
    // becomes a waypoint. With no arguments, the enemy gets an empty array.
    enemy.AddComponent<Enemy>().waypoints = args.Select(a => a.Split(',').Select(float.Parse).ToArray())
        .Select(p => Place("Untagged", p[0], p[1], p[2]).transform).ToArray();
    target = Place("Target", 0, 1, 20);
    target.AddComponent<Collider>();
    // Only the player is sent Start.
    player.SendMessage("Start");
}

GameObject Place(string tag, float x, float y, float z)
{
    GameObject place = new GameObject { tag = tag };
    place.transform.position = new Vector3(x, y, z);
    return place;
}

// OnTriggerEnter to both, once each time the player comes within 1.5 of the other.
void Touch(GameObject other, ref bool near)
{
    // The comparison is strict, so a distance of exactly 1.5 does not count as near.
    bool now = Vector3.Distance(player.transform.position, other.transform.position) < 1.5f;
    if (now && !near)
    {
        // The player's Collider is its CharacterController, which derives from Collider. The
        // target has no script, so its own message reaches no method.
        player.SendMessage("OnTriggerEnter", other.GetComponent<Collider>());
        other.SendMessage("OnTriggerEnter", player.GetComponent<Collider>());
    }
    near = now;
}
