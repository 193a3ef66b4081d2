using System.Reflection;
using Advertisements;
using SPASProtocol;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Every test starts a new run of the game: no objects, no saved data, services at their answers.
/// </summary>
public abstract class GameTest
{
    protected GameTest()
    {
        Engine.Reset();
        StandInStore.Paid = false;
        StandInStore.Metadata.Clear();
        RewardedAd.Watched = false;
        GameServer.Posts.Clear();
        GameServer.LastBackup = null;
        Debug.Logged.Clear();
    }

    protected static UIPopupManager Popups => UIManager.Instance.PopupController;

    /// <summary>Starts the game as the host does: the scene master and a frame.</summary>
    protected static UIGame StartGame()
    {
        new GameObject("SceneMaster").AddComponent<GameSceneMaster>();
        Engine.RunFrame();
        return (UIGame)UIManager.Instance.GetUI(UIType.kGame);
    }

    protected static void Click(string path, string handler, object argument = null)
    {
        GameObject.Find(path).SendMessage(handler, argument);
        Engine.RunFrame();
    }

    protected static string TextOf(string path) => GameObject.Find(path).GetComponent<Text>().text;

    protected static T Field<T>(object target, string name)
    {
        for (var type = target.GetType(); ; type = type.BaseType)
        {
            var field = type.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
            if (field != null) return (T)field.GetValue(target);
        }
    }
}
