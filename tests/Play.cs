using System.Linq;
using Example;
using TMPro;
using UnityEngine;

// Drives the example host as a player would.
public static class Play
{
    public static Host start(int redaction = 0, int seed = 1)
    {
        Random.InitState(seed);
        return new Host(redaction);
    }

    // Waits for the day's first dialogs and reads them through with the skip key.
    public static Host startDay(Host host)
    {
        host.wait(2.5f);
        while (host.assets.game.dialogOpen.Value) host.run("key D");
        return host;
    }

    public static string text(string path) => Host.find(path).GetComponent<TMP_Text>().text;

    public static T get<T>(string path) => Host.find(path).GetComponent<T>();

    public static GameObject[] children(string path) =>
        Enumerable.Range(0, Host.find(path).transform.childCount).Select(i => Host.find(path).transform.GetChild(i).gameObject).ToArray();
}
