/*
 * Writes an article from a subject folder in the Craft panel and checks what follows. This covers
 * the word set drawn for the article, the titles and pictures taken out of the folder, and the
 * words typed one by one. It also covers the objective lines and their points, the rewards and
 * reputation on publishing, and the return of everything taken when a new article is started.
 */
using System.Linq;
using Example;
using UnityEngine;
using Xunit;

public class CraftTests
{
    /// <summary>
    /// Root path of the article page being written.
    /// </summary>
    const string page = "Canvas/Craft/Page";

    [Fact]
    public void anArticleIsWrittenFromAFolderAndPublished()
    {
        var host = Play.writeArticle(out var folder);
        var panel = Play.get<CraftPanelController>("Canvas/Craft");
        var objectives = host.assets.redaction.todaysObjectiveData;
        var words = panel.currentContentData.getAllWords();
        // 30 words are drawn, with tech and exclu counts equal to today's objectives; only one
        // word is shown at the start.
        Assert.Equal(30, words.Count);
        Assert.Equal(objectives.techWordCountPerArticle.Value, words.Count(w => w.isTech));
        Assert.Equal(objectives.excluWordCountPerArticle.Value, words.Count(w => w.isExclu));
        Assert.Equal(1, panel.allWords.Count(w => w.gameObject.activeSelf));

        int titles = folder.GetTitles().Count;
        host.run("click Canvas/Craft/Window/Titles");
        var title = Play.children("Canvas/Craft/Window/Content")[0].GetComponent<TitleCraftController>().titleData;
        // Picking the first title puts its localized text on the page and removes that title from
        // the folder.
        Host.click(Play.children("Canvas/Craft/Window/Content")[0]);
        Assert.Equal(VerticalSys.Localization.Localization.Get(title.titleId), Play.text(page + "/Title/Text"));
        Assert.Equal(titles - 1, folder.GetTitles().Count);
        host.run("click Canvas/Craft/Window/Pictures");
        var picture = Play.children("Canvas/Craft/Window/Content")[0].GetComponent<PictureCraftController>().pictureData;
        Host.click(Play.children("Canvas/Craft/Window/Content")[0]);
        Assert.Same(picture.imageFile, Play.get<UnityEngine.UI.RawImage>(page + "/Picture/Image").texture);

        int basics = folder.getDefaultWords().Count;
        // Typing 29 words takes 29 default words out of the folder and previews the 30th word, at
        // index 29. Publish is enabled only after that last word is typed.
        Play.typeWords(host, 29);
        Assert.Equal(basics - 29, folder.getDefaultWords().Count);
        Assert.Single(panel.allWords, w => w.gameObject.activeSelf && w.previewObject.activeSelf);
        Assert.True(panel.allWords[29].previewObject.activeSelf);
        Assert.False(Play.get<UnityEngine.UI.Button>(page + "/Publish").interactable);
        Play.typeWords(host, 1);
        Assert.True(Play.get<UnityEngine.UI.Button>(page + "/Publish").interactable);

        var player = host.assets.player;
        var article = panel.currentCraftedArticle;
        // The expected experience is the sum of all eight reward values; the first three are fixed
        // at 25 + 25 + 10 here.
        int xp = player.currentRewardData.titleCountReward.Value + player.currentRewardData.pictureCountReward.Value + player.currentRewardData.totalWordCountPerArticleReward.Value
            + player.currentRewardData.minSubjectTemperatureReward.Value + player.currentRewardData.techWordCountPerArticleReward.Value + player.currentRewardData.excluWordCountPerArticleReward.Value
            + player.currentRewardData.buzzWordCountPerArticleReward.Value + player.currentRewardData.styleScorePerArticleReward.Value;
        Assert.Equal(25 + 25 + 10, player.currentRewardData.titleCountReward.Value + player.currentRewardData.pictureCountReward.Value + player.currentRewardData.totalWordCountPerArticleReward.Value);
        host.run("click " + page + "/Publish");
        // Publish is clicked twice, yet the checks below expect a single article and experience
        // counted once.
        host.run("click " + page + "/Publish");
        Assert.Equal(xp, player.experience.Value);
        // Reputation has several parts. The title gives 50 per point of its affinity for the
        // player's newsroom, and the best or an ok picture gives 30 or 20. The rubrique adds or
        // removes 20, and each wrong word costs 20.
        int affinity = (int)title.affinities.Find(a => a.redaction == player.playerRedaction).affinity;
        Assert.Equal(50 * affinity, article.obtainedRewardDataValues.titleReputReward);
        int pictureReward = title.bestPictureData == picture ? 30 : title.okPictureData == picture ? 20 : 0;
        Assert.Equal(pictureReward, article.obtainedRewardDataValues.pictureReputReward);
        int rubrique = article.isFavoriteRubrique() ? 20 : article.isNotInterestingRubrique() ? -20 : 0;
        Assert.Equal(rubrique, article.obtainedRewardDataValues.rubriqueReputReward);
        Assert.Equal(-20 * article.contentData.getAllWords().Count(w => w.isWrong), article.obtainedRewardDataValues.wrongWordPenaltyReward);
        // Reputation is expected to be 60 plus the total, clamped to 0..500; for example, a total
        // of 80 gives 140.
        Assert.Equal(Mathf.Clamp(60 + article.obtainedRewardDataValues.getTotalReputRewardValue(), 0, 500), player.reputation.Value);
        Assert.Equal(1, player.currentObjectiveData.articleCount.Value);
        Assert.Same(article, player.publishedArticles.Single());
        Assert.Null(panel.currentCraftedArticle);
    }

    [Fact]
    public void whatWasTakenGoesBackToTheFolderOnANewArticle()
    {
        var host = Play.writeArticle(out var folder);
        int titles = folder.GetTitles().Count, words = folder.getAllWords().Count;
        host.run("click Canvas/Craft/Window/Titles");
        Host.click(Play.children("Canvas/Craft/Window/Content")[0]);
        Play.typeWords(host, 3);
        // A new article asks for confirmation first. Confirming returns the title and the typed
        // words to the folder and resets the word objective.
        host.run("click " + page + "/NewArticle");
        Assert.True(Host.find(page + "/ResetPopup").activeSelf);
        host.run("click " + page + "/ResetPopup/Confirm");
        Assert.Equal(titles, folder.GetTitles().Count);
        Assert.Equal(words, folder.getAllWords().Count);
        Assert.True(Host.find("Canvas/Craft/Main").activeSelf);
        Assert.Equal(0, host.assets.player.currentObjectiveData.totalWordCountPerArticle.Value);
    }

    [Fact]
    public void theObjectiveLinesFollowTheArticle()
    {
        var host = Play.writeArticle(out var folder);
        const string line = "Canvas/Objectives/Titles";
        // The title line starts at "0", "/ 1" and "+25", unchecked.
        Assert.Equal("0", Play.text(line + "/Current"));
        Assert.Equal("/ 1", Play.text(line + "/Today"));
        Assert.Equal("+25", Play.text(line + "/Points"));
        Assert.False(Play.get<UnityEngine.UI.Image>(line + "/Check").enabled);
        host.run("click Canvas/Craft/Window/Titles");
        Host.click(Play.children("Canvas/Craft/Window/Content")[0]);
        Assert.True(Play.get<UnityEngine.UI.Image>(line + "/Check").enabled);
        // Completed lines switch to the scorePlusMat material, and the panel total sums only the
        // checked lines.
        Assert.Equal("scorePlusMat", Play.get<TMPro.TMP_Text>(line + "/Points").fontMaterial.name);
        Assert.Equal(25, host.assets.player.currentRewardData.titleCountReward.Value);
        var ui = Play.get<ObjectiveUIController>("Canvas/Objectives");
        Assert.Equal(ui.objectiveLineCtrls.Where(l => l.checkMark.enabled).Sum(l => l.todayRewardValue.Value), ui.getTotalRewardFromCompleteObjectives());

        // Unsetting the title unchecks the line and drops its reward to 0.
        host.run("click " + page + "/Title/UnsetTitle");
        Assert.False(Play.get<UnityEngine.UI.Image>(line + "/Check").enabled);
        Assert.Equal(0, host.assets.player.currentRewardData.titleCountReward.Value);

        var panel = Play.get<CraftPanelController>("Canvas/Craft");
        int style = 0;
        while (panel.allWords.Any(w => w.gameObject.activeSelf && w.previewObject.activeSelf && w.wordData.isTech) == false) host.run("key A");
        host.run("key T");
        style++;
        Assert.Equal("x " + style, Play.text("Canvas/Objectives/Bonus/Current"));
        Assert.Equal("+" + 10 * style, Play.text("Canvas/Objectives/Bonus/Points"));
        Assert.Single(Play.children(page + "/Content/Words").SelectMany(l => Enumerable.Range(0, l.transform.childCount).Select(i => l.transform.GetChild(i))), w => w.Find("Style(Clone)") != null);

        // A confirmed new article clears both the style bonus and the word count.
        host.run("click " + page + "/NewArticle");
        host.run("click " + page + "/ResetPopup/Confirm");
        Assert.Equal("x 0", Play.text("Canvas/Objectives/Bonus/Current"));
        Assert.Equal("0", Play.text("Canvas/Objectives/Words/Current"));
    }
}
