/*
 * Tests publish articles and then review them on the MyWork screen. That screen shows each
 * article's content with the editor's opinion and reward for title, picture and wrong words,
 * reveals them in sequence steps, and pages through articles with Previous and Next. publish
 * finishes an article started by Play.writeArticle on a given folder, with a chosen number of
 * wrong words.
 */
using System.Linq;
using Example;
using UnityEngine;
using Xunit;

public class MyWorkTests
{
    const string some = "Canvas/MyWork/SomeArticles";

    static Host publish(Host host, SubjectFolder folder, int wrongWords)
    {
        // Space is the key the debug-key test uses to fill the current folder with words.
        host.run("key Space");
        host.run("key Space");
        // Every default word is marked right first, so a second publish on the same folder starts
        // from exactly the wanted number of wrong words.
        folder.getDefaultWords().ForEach(w => w.isWrong = false);
        folder.getDefaultWords().Take(wrongWords).ToList().ForEach(w => w.isWrong = true);
        // Key A types a basic word, as the keyboard test shows by the default word count dropping
        // by one.
        Play.typeWords(host, 30);
        host.run("click Canvas/Craft/Page/Publish");
        return host;
    }

    [Fact]
    public void publishedArticlesAreReviewedWithTheEditorsOpinion()
    {
        var host = publish(Play.writeArticle(out var folder), folder, 0);
        var article = host.assets.player.publishedArticles[0];
        host.run("click Canvas/Tabs/Open_MyWork");
        Assert.Equal("1 / 1", Play.text(some + "/Count"));
        Assert.Equal(article.contentData.getAllWordsToString(), Play.text(some + "/Content"));
        // No title was put on the article, so its title is hidden and the editor answers with a
        // -150 title reward.
        Assert.False(Host.find(some + "/Title").activeSelf);
        Assert.Equal("No title?!", Play.text(some + "/Opinion/TitleOpinion"));
        Assert.Equal("-150", Play.text(some + "/Opinion/TitleReward"));
        Assert.Equal("No picture.", Play.text(some + "/Opinion/PictureOpinion"));
        Assert.Equal("No false information.", Play.text(some + "/Opinion/WrongWordOpinion"));
        // Zero wrong words use the zero-score material.
        Assert.Equal("scoreZeroMat", Play.get<TMPro.TMP_Text>(some + "/Opinion/WrongWordReward").fontMaterial.name);
        Assert.True(article.isRevealed);
        var reveal = Play.get<MyWorkController>("Canvas/MyWork");
        // The reveal starts at step 0 and reaches step 3 after 1.6 seconds.
        Assert.Equal(0, reveal.sequenceStep);
        host.wait(1.6f);
        Assert.Equal(3, reveal.sequenceStep);
        // With a single article there is nothing to move to.
        Assert.False(Play.get<UnityEngine.UI.Button>(some + "/Next").interactable);
        host.run("key L");
        // Key L switches language, and the shown opinion is relocalized at once.
        Assert.Equal("Pas de titre ?!", Play.text(some + "/Opinion/TitleOpinion"));
    }

    [Fact]
    public void articlesAreBrowsedAndSeveralWrongWordsRaiseTheFakeNewsAlertOnce()
    {
        var host = Play.writeArticle(out var folder);
        for (int i = 0; i < 9; i++) host.run("key Alpha2");
        publish(host, folder, 2);
        host.run("click Canvas/Craft/Page/NewArticle");
        // The new-article window lists folders, and the same folder is picked again.
        Host.click(Play.children("Canvas/Craft/Window/Content").First(f => f.GetComponent<SubjectFolderController>().subjectFolder == folder));
        publish(host, folder, 3);
        host.run("click Canvas/Tabs/Open_MyWork");
        // The screen opens on the latest of the two articles.
        Assert.Equal("2 / 2", Play.text(some + "/Count"));
        Assert.Equal("3 false informations!", Play.text(some + "/Opinion/WrongWordOpinion"));
        // Three wrong words give -60, that is -20 each.
        Assert.Equal("-60", Play.text(some + "/Opinion/WrongWordReward"));
        host.run("click " + some + "/Previous");
        host.wait(0.5f);
        Assert.Equal("1 / 2", Play.text(some + "/Count"));
        Assert.Equal("2 false informations!", Play.text(some + "/Opinion/WrongWordOpinion"));
        Assert.True(Play.get<UnityEngine.UI.Button>(some + "/Next").interactable);
        // The alert flag is already set, but its dialog only appears after the 10-second wait.
        Assert.True(host.assets.player.fakeNewsAlertHasBeenRaised);
        host.wait(10);
        Assert.Equal("Too many false informations in your article!", Play.text("Canvas/Dialog/Panel/Text"));
        host.run("key D");
        host.run("click " + some + "/Next");
        host.wait(10.5f);
        // After D closes that dialog and Next is clicked, no dialog is open 10.5 seconds later, so
        // the alert is not raised a second time.
        Assert.False(host.assets.game.dialogOpen.Value);
    }
}
