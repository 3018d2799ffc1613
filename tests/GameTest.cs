using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the program afresh, as `dotnet run --project example` does.
public abstract class GameTest
{
    protected GameTest()
    {
        Engine.Reset();
        Program.Boot();
    }

    protected static void Do(string command) => Program.Command(command);

    protected static GameObject Find(string name) => GameObject.Find(name);

    protected static T Get<T>(string name) => GameObject.Find(name).GetComponent<T>();

    protected static PlayerControl P1 => Get<PlayerControl>("Player1");

    protected static PlayerControl P2 => Get<PlayerControl>("Player2");

    protected static void Place(string name, float x, float y) => Find(name).transform.position = new Vector3(x, y, 0);

    // Runs frames until the condition holds, at most the given seconds.
    protected static void RunUntil(System.Func<bool> done, float seconds)
    {
        for (int i = 0; i < seconds * 60 && !done(); i++)
        {
            Engine.Run(0);
        }
    }

    protected static void StartMatch(bool fish = false)
    {
        Do("click Button_Start");
        Find("FishSpawner").SetActive(fish);
    }
}
