/*
 * Checks ordering a reportage from the Reportages site: the list of offers, spending a command
 * point on a chosen subject folder, the progress while waiting, and the article that arrives.
 */
using System.Linq;
using Example;
using UnityEngine;
using Xunit;

public class CommandTests
{
    /// <summary>
    /// Root path of the ordering panel, shared by both tests.
    /// </summary>
    const string command = "Canvas/NewsFeed/Site_Reportages/List/Command";

    [Fact]
    public void aReportageOrderedOnAFolderBringsItsArticleOnTime()
    {
        var host = Play.startDay(Play.start());
        host.wait(5);
        host.run("click Canvas/Tabs/Tab_Reportages");
        var items = Play.children(command + "/Reportages");
        // There are two offers: the first is unlocked with 3 of its 5 exclusivity marks lit, and
        // the second is locked.
        Assert.Equal(2, items.Length);
        Assert.Equal("Interview", items[0].transform.Find("Title").GetComponent<TMPro.TMP_Text>().text);
        Assert.Equal("1H00", items[0].transform.Find("Time").GetComponent<TMPro.TMP_Text>().text);
        Assert.Equal("Unknown", items[0].transform.Find("Reputation").GetComponent<TMPro.TMP_Text>().text);
        Assert.Equal(3, Enumerable.Range(0, 5).Count(i => items[0].transform.Find("ExcluEval").GetChild(i).gameObject.activeSelf));
        Assert.False(items[0].transform.Find("Locked").gameObject.activeSelf);
        Assert.True(items[1].transform.Find("Locked").gameObject.activeSelf);
        Assert.Equal("1 / 1", Play.text(command + "/CommandPoints"));

        // An order takes two clicks, first the offer's Command button and then a subject folder.
        // After that the folder list closes and the point is spent.
        Host.click(items[0].transform.Find("Command").gameObject);
        var folder = Play.children(command + "/Folders")[0].GetComponent<SubjectFolderController>();
        Host.click(folder.gameObject);
        Assert.False(Host.find(command + "/Folders").activeSelf);
        Assert.Equal("0 / 1", Play.text(command + "/CommandPoints"));
        Assert.False(items[0].transform.Find("Command").gameObject.activeSelf);
        Assert.True(items[0].transform.Find("Waiting").gameObject.activeSelf);
        host.wait(3);
        // After 3 s of a 1H00 reportage the fill is near half; precision 1 compares the values at
        // one decimal place.
        Assert.Equal(0.5f, items[0].transform.Find("Fill").GetComponent<UnityEngine.UI.Image>().fillAmount, 1);
        Assert.Empty(Play.children("Canvas/NewsFeed/Site_Reportages/List/Articles"));
        int ready = 0;
        // The handler is registered after the halfway check, so the count covers only the arrival
        // within the next 3.5 s.
        host.assets.game.reportageReadyEvent.register(() => ready++);
        host.wait(3.5f);
        Assert.Equal(1, ready);
        Assert.True(items[0].transform.Find("Command").gameObject.activeSelf);
        var article = Play.children("Canvas/NewsFeed/Site_Reportages/List/Articles").Single().GetComponent<ArticleUIController>().articleData;
        // The article is built from the chosen folder's subject and the shared reportage content.
        Assert.Same(folder.subjectFolder.subjectData, article.subjectData);
        Assert.Same(host.assets.reportageContent, article.contentParams);
        Assert.NotNull(article.titleData);
    }

    [Fact]
    public void noReportageIsOrderedWithoutACommandPoint()
    {
        var host = Play.startDay(Play.start());
        host.run("click Canvas/Tabs/Tab_Reportages");
        host.assets.player.commandPoints.Value = 0;
        var button = Host.find(command + "/Reportages").transform.GetChild(0).Find("Command").GetComponent<UnityEngine.UI.Button>();
        // With no points the button is disabled, and a click on it opens no folder list.
        Assert.False(button.interactable);
        Host.click(button.gameObject);
        Assert.Empty(Play.children(command + "/Folders"));
    }
}
