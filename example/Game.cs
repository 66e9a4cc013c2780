// The Unity player's part: builds the scenes, turns typed lines into input and prints what the screen shows.
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Game
{
    /// <summary>
    /// Reads typed lines until standard input ends or a line reports that the game has quit.
    /// </summary>
    public static void Main()
    {
        Start();
        while (System.Console.ReadLine() is { } line && Line(line)) { }
    }

    /// <summary>
    /// The build list and the scene builder must be set before Engine.Boot, because Boot loads
    /// build index 0 and the first Step hands "Start Menu" to Build.
    /// </summary>
    public static void Start()
    {
        Screen.width = 800;
        SceneManager.buildSettings = new[] { "Start Menu", "Tutorial", "Level 1", "Game Over" };
        SceneManager.buildScene = Build;
        Engine.Boot();
    }

    // Runs a line and its frames; false once the game quits.
    public static bool Line(string line)
    {
        // The argument is everything after the first space, so "mouse 400" gives "400". A line
        // with no space gives IndexOf -1, so "click" gets the whole line as its argument, which it
        // ignores.
        var arg = line[(line.IndexOf(' ') + 1)..];
        // The starting real time, so "wait" can stretch the frame loop below.
        var until = Time.real;
        switch (line.Split(' ')[0])
        {
            case "mouse": Input.mousePosition = new Vector3(float.Parse(arg), 0, 0); break;
            case "click": Input.pressed = true; break;
            // The Ball gets the collision first, then the named object. The name must belong to an
            // active object.
            case "hit": foreach (var g in new[] { Find("Ball"), Find(arg) }) g.SendMessage("OnCollisionEnter2D", new Collision2D()); break;
            // This hands the Ball's Collider2D to the Lose Collider's trigger handler, as if the
            // ball had dropped into it.
            case "fall": Find("Lose Collider").SendMessage("OnTriggerEnter2D", Find("Ball").GetComponent<Collider2D>()); break;
            // This calls the named method on the first active SceneLoader, for example "button
            // LoadNextScene".
            case "button": Object.FindObjectOfType<SceneLoader>().Call(arg); break;
            case "speed": Set(Object.FindObjectOfType<GameSession>(), "gameSpeed", float.Parse(arg)); break;
            case "wait": until += double.Parse(arg); break;
        }
        // At least one frame runs, and each frame adds 1/64 s of real time. With "wait 0.6", the
        // loop stops after 39 frames, the first count whose total of 39/64 reaches 0.6.
        do Engine.Step(); while (Time.real < until);
        // One line per input line: the scene, the time scale, then a summary of each live object.
        System.Console.WriteLine($"{SceneManager.GetActiveScene().name}, time x{Time.timeScale}: "
            + string.Join(", ", GameObject.live.Select(Show)));
        // This turns false once a script has called Application.Quit, which ends the loop in Main.
        return !Application.quit;
    }

    /// <summary>
    /// The object's name follows an "inactive " prefix when it is switched off. Each component then
    /// adds its piece, so the tutorial's ball at rest prints "Ball (8, 1) v(0, 0)". Components
    /// without a case add nothing.
    /// </summary>
    static string Show(GameObject g) => (g.activeSelf ? "" : "inactive ") + g.name + string.Concat(g.components.Select(c => c switch
    {
        TextMeshProUGUI score => " score " + score.text,
        Player => " x " + g.transform.position.x,
        Rigidbody2D body => $" {(Vector2)g.transform.position} v{body.velocity}",
        SpriteRenderer renderer => $" [{renderer.sprite.name}]",
        _ => ""
    }));

    /// <summary>
    /// This returns the first active object with that name, or null when there is none.
    /// </summary>
    static GameObject Find(string name) => GameObject.live.Find(g => g.activeSelf && g.name == name);

    /// <summary>
    /// Writes a non-public instance field by name, the way inspector values reach the scripts. The
    /// field must exist on that exact type.
    /// </summary>
    static void Set(object component, string field, object value) =>
        component.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(component, value);

    /// <summary>
    /// The GameObject constructor registers the object in the live list, so it is part of the scene
    /// at once.
    /// </summary>
    static GameObject Add(string name, float x, float y) => new(name) { transform = { position = new Vector3(x, y, 0) } };

    // The scenes' objects and inspector values; art and sound are blank placeholders.
    static void Build(string scene)
    {
        // Start Menu and Game Over get only the loader.
        new GameObject("Scene Loader").AddComponent<SceneLoader>();
        if (scene is not ("Tutorial" or "Level 1")) return;
        new GameObject("Level").AddComponent<Level>();
        var session = new GameObject("Game Session");
        var score = session.AddComponent<TextMeshProUGUI>();
        score.text = "0";
        Set(session.AddComponent<GameSession>(), "scoreText", score);
        var paddle = Add("Paddle", 8, .5f).AddComponent<Player>();
        Set(paddle, "worldUnits", 16);
        var ball = Add("Ball", 8, 1);
        ball.AddComponent<Rigidbody2D>();
        ball.AddComponent<AudioSource>();
        ball.AddComponent<Collider2D>();
        MonoBehaviour script = ball.AddComponent<Ball>();
        Set(script, "player1", paddle);
        Set(script, "ballSounds", new[] { new AudioClip { name = "Ball Sound 1" }, new AudioClip { name = "Ball Sound 2" } });
        Set(new GameObject("Lose Collider").AddComponent<LoseCollider>(), "clips", new[] { new AudioClip { name = "Lose Sound", length = 1.5f } });
        var vfx = new GameObject("Block VFX");
        // Its clones still appear, as "Block VFX(Clone)", since Instantiate registers each new
        // object.
        GameObject.live.Remove(vfx); // a prefab, not in the scene
        for (int i = 1; i <= 3; i++)
        {
            var block = Add("Block " + i, 4 * i, 8);
            // Blocks 1 and 2 are breakable and Block 3 is not. Block 1 alone gets a cracked
            // sprite, and the others get an empty array.
            block.tag = i < 3 ? "Breakable" : "Untagged";
            block.AddComponent<SpriteRenderer>().sprite = new Sprite { name = "Block" };
            script = block.AddComponent<Block>();
            Set(script, "breakSound", new AudioClip { name = "Break Sound" });
            Set(script, "blockVFX", vfx);
            Set(script, "hitSprites", i == 1 ? new[] { new Sprite { name = "Cracked Block" } } : new Sprite[0]);
        }
    }
}
