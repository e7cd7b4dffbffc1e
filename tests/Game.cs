using System.Linq;
using UnityEngine;
using UnityEngine.UI;

// Boots the example's build list with no saved progress and drives it with the host's commands.
static class Game
{
    public static void Start(string scene)
    {
        PlayerPrefs.DeleteAll();
        Host.Boot(scene);
    }

    public static void Run(params string[] commands)
    {
        foreach (string command in commands)
            Host.Do(command);
    }

    // Any object of the scene by name, active or not.
    public static GameObject Find(string name) => EngineLoop.Objects.FirstOrDefault(go => go.name == name);

    public static T Get<T>(string name) => Find(name).GetComponent<T>();

    public static bool Printed(string line) => EngineLoop.Trace.Contains(line);

    public static string Counter => Get<Text>("DirectionCounter").text;

    public static PlayerCharacter_IsometricMove Player => Get<PlayerCharacter_IsometricMove>("Player");

    // Child 1 of a star, slot or tile: the full star or the highlight.
    public static bool Lit(GameObject go) => go.transform.GetChild(1).gameObject.activeSelf;
}
