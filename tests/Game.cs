/*
 * Base of the test classes: the constructor resets static state, and the helpers find active
 * objects by name and pass commands to Host.Run. Tests run one at a time because that state is
 * shared by all of them.
 */
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts as a new install: no saved progress, a new PlayerInfo, time running, unpaid.
public abstract class Game
{
    protected Game()
    {
        PlayerPrefs.DeleteAll();
        typeof(PlayerInfo).GetField("_playerinfo", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        Time.timeScale = 1;
        UIControl.pay_count = 0;
        Engine.quit = false;
        AndroidJavaObject.paid = false;
    }

    protected static PlayerInfo Info => PlayerInfo.GetInstance();

    protected static GameObject Find(string name) => GameObject.Find(name);

    /// <summary>
    /// Get throws NullReferenceException when no active object has the name.
    /// </summary>
    protected static T Get<T>(string name) => GameObject.Find(name).GetComponent<T>();

    protected static Vector3 Where(string name) => GameObject.Find(name).transform.position;

    protected static void Run(params string[] commands)
    {
        foreach (string command in commands)
            Host.Run(command);
    }
}
