// The host's part: prefabs, scenes, input and the screen.
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using static System.Console;

// Runs the game as text: Boot builds the prefabs and the menu, then each pass prints the scene
// name, the clock, and every live object's position and label. It reads one input line and hands
// it to Run as a button click or as frames with keys held. The loop stops when input ends or the
// game has quit.
Program.Boot();
while (true)
{
    WriteLine($"{Engine.scene} {Time.time:0.00}");
    foreach (var o in Engine.objects)
        WriteLine($"  {o.name} {o.transform.position.x:0.00} {o.transform.position.y:0.00} {o.GetComponent<Text>()?.text}".TrimEnd());
    // ReadLine gives null at end of input, so the pattern fails and the loop ends.
    if (Application.hasQuit || ReadLine() is not { } line)
        break;
    Program.Run(line);
}

public partial class Program
{
    /// <summary>
    /// The Laser and the four enemies are built once here, and their objects are captured by the
    /// scene builders. So every Game scene reuses these same prefab objects for the player and the
    /// emitter.
    /// </summary>
    public static void Boot()
    {
        var laser = Body("Laser").AddComponent<LaserController>().gameObject;
        // Layer 8 marks enemies, and the tests find them by it.
        var enemies = Enumerable.Range(1, 4).Select(i => Body("Enemy" + i, 8)).ToList();
        enemies.ForEach(e => e.AddComponent<EnemyController>().particles = e.AddComponent<ParticleSystem>());
        SceneManager.scenes["MainMenu"] = () => new GameObject("Menu").AddComponent<MainMenuController>().highScoreLabel = new GameObject("BestScore").AddComponent<Text>();
        SceneManager.scenes["Game"] = () =>
        {
            var player = Body("Player").AddComponent<PlayerController>();
            player.transform.position = new Vector3(0, -4);
            player.particles = player.gameObject.AddComponent<ParticleSystem>();
            player.laser = laser;
            new GameObject("EnemyEmitter").AddComponent<EnemyEmitterController>().enemies = enemies;
            new GameObject("HUD").AddComponent<MainMenuController>().scoreLabel = new GameObject("Score").AddComponent<Text>();
        };
        // Prefabs stand outside every scene; the menu's first frame shows the best score.
        Engine.objects.Clear();
        SceneManager.LoadScene("MainMenu");
        // LoadScene only records the name, and the swap happens at the end of a Frame. So the
        // first frame builds the menu and the second runs its Start and Update.
        Engine.Frame();
        Engine.Frame();
    }

    // A button of the scene is clicked, or "[N] [KEY ...]" holds those keys for N frames.
    public static void Run(string line)
    {
        var words = line.Split();
        // Words are matched to exact KeyCode names and any other word is ignored. Held keys are
        // replaced on every call, so a key is released as soon as a line leaves it out.
        Input.held = System.Enum.GetValues<KeyCode>().Where(k => words.Contains(k.ToString())).ToHashSet();
        // Only these scene and name pairs are clicked, and the method is looked up by the line
        // itself.
        if ((Engine.scene, line) is ("MainMenu", "StartGame" or "ExitGame") or ("Game", "ExitToMenu"))
            typeof(MainMenuController).GetMethod(line).Invoke(Object.FindObjectOfType<MainMenuController>(), null);
        // For example, "10 RightArrow" runs 10 frames, while "StartGame" or "" runs one and "0"
        // runs none.
        for (var i = int.TryParse(words[0], out var n) ? n : 1; i > 0; i--)
            Engine.Frame();
    }

    /// <summary>
    /// Each body has a Collider2D, so the engine checks it for touches as a circle of diameter 1 at
    /// the default scale.
    /// </summary>
    static GameObject Body(string name, int layer = 0)
    {
        var body = new GameObject(name) { layer = layer };
        body.AddComponent<SpriteRenderer>();
        body.AddComponent<Collider2D>();
        body.AddComponent<Rigidbody2D>();
        return body;
    }
}
