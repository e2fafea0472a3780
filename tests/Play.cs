using System.Linq;
using Example;
using TMPro;
using UnityEngine;

// Drives the example host as a player would.
public static class Play
{
    public static Host start(int redaction = 0, int seed = 1)
    {
        // Seeds Unity's Random so each run with the same seed gets the same days and articles; the
        // assertions on counts and texts depend on this.
        Random.InitState(seed);
        return new Host(redaction);
    }

    // Waits for the day's first dialogs and reads them through with the skip key.
    public static Host startDay(Host host)
    {
        // Any dialog that has not opened within 2.5 seconds is not skipped by the loop below.
        host.wait(2.5f);
        while (host.assets.game.dialogOpen.Value) host.run("key D");
        return host;
    }

    public static string text(string path) => Host.find(path).GetComponent<TMP_Text>().text;

    public static T get<T>(string path) => Host.find(path).GetComponent<T>();

    /// <summary>
    /// The array is a snapshot of the children at call time and does not follow later changes.
    /// </summary>
    public static GameObject[] children(string path) =>
        Enumerable.Range(0, Host.find(path).transform.childCount).Select(i => Host.find(path).transform.GetChild(i).gameObject).ToArray();

    // A day started, a subject read and its folder filled, a new article on that folder.
    public static Host writeArticle(out SubjectFolder folder)
    {
        var host = Play.startDay(Play.start());
        host.wait(12);
        host.run("click Canvas/Tabs/Tab_BuzzFeed");
        Host.click(Play.children("Canvas/NewsFeed/Site_BuzzFeed/List/Articles")[0]);
        // Four plain Space presses, then one with LeftShift, fill the folder with words, titles
        // and pictures before writing.
        for (int i = 0; i < 4; i++) host.run("key Space");
        host.run("key Space LeftShift");
        folder = host.assets.subjects.GetCurrentSubjectFolder();
        host.run("click Canvas/Craft/Main/New");
        var subject = folder.subjectData;
        Host.click(Play.children("Canvas/Craft/Window/Content").First(f => f.GetComponent<SubjectFolderController>().subjectFolder.subjectData == subject));
        return host;
    }

    public static void typeWords(Host host, int count)
    {
        for (int i = 0; i < count; i++) host.run("key A");
    }

}
