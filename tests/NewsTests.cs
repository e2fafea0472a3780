/*
 * Tests cover the news feed. A site lists only articles whose pop time has come, and a new day
 * clears it. A read article's preview shows its title, its picture and its words laid out in
 * lines. Dragging over a line collects words, and clicks collect titles and pictures into the
 * current subject's folder, which can prompt a tutorial. readArticle is the shared setup: it
 * starts a day, waits, opens the BuzzFeed tab and opens an article with or without a picture,
 * keeping it in read.
 */
using System.Linq;
using Example;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

public class NewsTests
{
    const string buzz = "Canvas/NewsFeed/Site_BuzzFeed";

    /// <summary>
    /// Set by readArticle, so tests read it right after that call.
    /// </summary>
    static ArticleData read;

    static Host readArticle(bool withPicture = false)
    {
        var host = Play.startDay(Play.start());
        host.wait(12);
        host.run("click Canvas/Tabs/Tab_BuzzFeed");
        // Parsed as (pictureData != null) == withPicture, since == and != are left-associative.
        var item = Play.children(buzz + "/List/Articles").First(a => a.GetComponent<ArticleUIController>().articleData.pictureData != null == withPicture);
        read = item.GetComponent<ArticleUIController>().articleData;
        Host.click(item);
        return host;
    }

    /// <summary>
    /// GetWorldCorners fills bottom-left, top-left, top-right and bottom-right in order, so index 0
    /// gives the left x and index 2 the right x.
    /// </summary>
    static float left(GameObject go) { var c = new Vector3[4]; go.GetComponent<RectTransform>().GetWorldCorners(c); return c[0].x; }
    static float right(GameObject go) { var c = new Vector3[4]; go.GetComponent<RectTransform>().GetWorldCorners(c); return c[2].x; }

    [Fact]
    public void aSiteShowsItsArticlesWhoseTimeHasComeUntilANewDay()
    {
        var host = Play.startDay(Play.start());
        host.wait(12);
        // 660 is the day time reached by this point, in the same unit as dayTimePopTime.
        Assert.Equal(Play.get<SiteController>("Canvas/NewsFeed/Site_DailyNews").articleDataList.Count(a => a.dayTimePopTime <= 660), Play.children("Canvas/NewsFeed/Site_DailyNews/List/Articles").Length);
        host.run("click Canvas/Tabs/Tab_BuzzFeed");
        Assert.Equal("www.buzz.net", Play.text("Canvas/NewsFeed/Url"));
        // Opening one site's tab hides the other site.
        Assert.False(Host.find("Canvas/NewsFeed/Site_DailyNews").activeSelf);
        var site = Play.get<SiteController>(buzz);
        var items = Play.children(buzz + "/List/Articles");
        Assert.Equal(site.articleDataList.Count(a => a.dayTimePopTime <= 660), items.Length);
        var article = items[0].GetComponent<ArticleUIController>().articleData;
        // Each item's border takes its subject's rubrique color, and its title is the localized
        // text of the title id.
        Assert.Equal(article.subjectData.rubrique.color, items[0].transform.Find("Border").GetComponent<UnityEngine.UI.Image>().color);
        Assert.Equal(VerticalSys.Localization.Localization.Get(article.titleData.titleId), items[0].transform.Find("Title").GetComponent<TMPro.TMP_Text>().text);

        host.wait(30);
        // 30 more seconds move the limit from 660 to 960: 300 units, or 10 per second, which is
        // the minutesPerSec value the debug-key test raises to 11.
        Assert.Equal(site.articleDataList.Count(a => a.dayTimePopTime <= 960), Play.children(buzz + "/List/Articles").Length);

        host.assets.dayTime.goToEndOfDay();
        host.wait(0.2f);
        while (host.assets.game.dialogOpen.Value) host.run("key D");
        host.wait(0.2f);
        Assert.Equal(2, host.assets.dayTime.currentDay.Value);
        Assert.Empty(Play.children(buzz + "/List/Articles"));
        // The new day empties the list and drops the old article from the site's data as well.
        Assert.DoesNotContain(article, site.articleDataList);
        host.quit();
        // Quitting leaves no site current.
        Assert.Null(host.assets.sites.currentSite);
    }

    [Fact]
    public void readingAnArticleShowsItsTitlePictureAndWordsInLines()
    {
        var host = readArticle(true);
        var preview = Play.get<ArticlePreviewController>(buzz + "/Preview");
        var article = read;
        Assert.False(Host.find(buzz + "/List").activeSelf);
        // Opening an article makes its subject current, both in the subjects asset and in the
        // NewsFeed controller.
        Assert.Same(article.subjectData, host.assets.subjects.getCurrentSubjectData());
        Assert.Same(article.subjectData, Play.get<NewsFeedController>("Canvas/NewsFeed").currentSubject);
        Assert.Equal(VerticalSys.Localization.Localization.Get(article.titleData.titleId), Play.text(buzz + "/Preview/Title/Text"));
        Assert.Equal(article.pictureData.imageFile.name, Play.get<UnityEngine.UI.RawImage>(buzz + "/Preview/Picture/Active/Image").texture.name);
        var words = preview.contentController.getAllWords();
        // The preview holds one word per content word, in content order.
        Assert.Equal(article.contentData.getAllWords(), words.Select(w => w.wordData));

        // Lines with a single word are left out because their spacing cannot be checked.
        var lines = Play.children(buzz + "/Preview/Content/Words").Select(l => l.GetComponent<ContentLineController>()).Where(l => l.getWords().Count > 1).ToList();
        var full = lines.First(l => !l.isLastLine).getWords();
        // A full line is justified: its first word starts at 10 and its last word ends at 590.
        Assert.Equal(10, left(full[0].gameObject));
        Assert.Equal(590, right(full.Last().gameObject), 3);
        var last = lines.First(l => l.isLastLine).getWords();
        // The last line is not stretched; each word follows the previous one with a 10-unit gap.
        Assert.Equal(right(last[0].gameObject) + 10, left(last[1].gameObject), 3);

        var content = article.contentData;
        host.run("click Canvas/Tabs/Back");
        Assert.True(Host.find(buzz + "/List").activeSelf);
        Host.click(Play.children(buzz + "/List/Articles").First(a => a.GetComponent<ArticleUIController>().articleData == article));
        // Reopening the same article keeps its content object, so its words are not generated
        // again.
        Assert.Same(content, article.contentData);
    }

    [Fact]
    public void draggingOverALineCollectsTheWordsItCoversOnce()
    {
        var host = readArticle();
        var line = Play.children(buzz + "/Preview/Content/Words")[0];
        var words = line.GetComponent<ContentLineController>().getWords();
        // A word counts as covered when the span 50 to 200 overlaps at least 60 percent of its
        // width. For example, a word from 180 to 230 overlaps by 20 of its 50 units, below the 30
        // needed, so it is not covered.
        var covered = words.Where(w => Mathf.Min(right(w.gameObject), 200) - Mathf.Max(left(w.gameObject), 50) >= 0.6f * (right(w.gameObject) - left(w.gameObject))).ToList();
        Assert.NotEmpty(covered);
        Host.drag(line, 50, 200);
        // The second drag over the same span adds no word twice.
        Host.drag(line, 50, 200);
        var folder = host.assets.subjects.GetCurrentSubjectFolder();
        // Ordering both sides by hash compares them as sets.
        Assert.Equal(covered.Select(w => w.wordData).OrderBy(w => w.GetHashCode()), folder.getAllWords().OrderBy(w => w.GetHashCode()));
        Assert.All(covered, w => Assert.Equal("collectedMat", w.wordText.fontMaterial.name));
        Assert.All(words.Except(covered), w => Assert.False(w.wordData.isCollected));
        // After both drags the line holds a single Stabilo child.
        Assert.Single(Play.children(buzz + "/Preview/Content/Words/Line(Clone)"), c => c.name == "Stabilo(Clone)");
    }

    [Fact]
    public void theTitleAndPictureAreCollectedOnceAndTheThirtiethWordPromptsTheTutorial()
    {
        var host = readArticle(true);
        host.run("click Canvas/Tabs/Tab_DailyNews");
        // Opening an article on another subject changes the current subject.
        Host.click(Play.children("Canvas/NewsFeed/Site_DailyNews/List/Articles").First(a => a.GetComponent<ArticleUIController>().articleData.subjectData != read.subjectData));
        host.run("click Canvas/Tabs/Tab_BuzzFeed");
        var folder = host.assets.subjects.GetCurrentSubjectFolder();
        // Back on the BuzzFeed tab, whose preview still shows the read article, that article's
        // subject is current again.
        Assert.Same(read.subjectData, folder.subjectData);
        host.run("click " + buzz + "/Preview/Title");
        host.run("click " + buzz + "/Preview/Title");
        host.run("click " + buzz + "/Preview/Picture");
        host.run("click " + buzz + "/Preview/Picture");
        // Each second click is ignored, so the folder holds one title and one picture.
        Assert.Single(folder.GetTitles());
        Assert.Single(folder.GetPictures());
        host.run("click Canvas/Tabs/Back");
        // A collected title is drawn with the collected material in the list.
        Assert.Equal("titleCollectedMat", Play.children(buzz + "/List/Articles").Select(a => a.GetComponent<ArticleUIController>()).First(a => a.articleData.titleData.isCollected).titleText.fontMaterial.name);

        int prompts = 0;
        host.assets.tutorials.promptTutorialEvent.register(() => prompts++);
        host.run("key Space");
        // The Space press adds no prompt.
        Assert.Equal(0, prompts);
        Host.click(Play.children(buzz + "/List/Articles").First(a => a.GetComponent<ArticleUIController>().articleData.subjectData == folder.subjectData));
        Host.drag(Play.children(buzz + "/Preview/Content/Words")[0], 0, 600);
        Assert.True(folder.getAllWords().Count >= 30);
        // Crossing 30 words prompts the tutorial once and shows its popup.
        Assert.Equal(1, prompts);
        Assert.True(host.assets.tutorials.showTuto.Value);
        Assert.Equal("You have enough words: go write an article.", Play.text("Canvas/TutoPopup/Page/Text"));
        Host.drag(Play.children(buzz + "/Preview/Content/Words")[1], 0, 600);
        // A further drag adds words without a second prompt.
        Assert.Equal(1, prompts);

        host.assets.dayTime.goToEndOfDay();
        host.wait(0.2f);
        while (host.assets.game.dialogOpen.Value) host.run("key D");
        // The end of day empties every remaining folder and removes this one from the list.
        Assert.All(host.assets.subjects.subjectFolders, f => Assert.Empty(f.getAllWords()));
        Assert.DoesNotContain(folder, host.assets.subjects.subjectFolders);
    }

    [Fact]
    public void aVerticalDragIsHandedToTheScrollingParent()
    {
        readArticle();
        var line = Play.children(buzz + "/Preview/Content/Words")[0];
        var scroll = Play.get<UnityEngine.UI.ScrollRect>(buzz + "/Preview/Content");
        // A delta straight down makes this a vertical drag.
        var e = new PointerEventData(null) { delta = new Vector2(0, -100) };
        ExecuteEvents.Execute(line, e, ExecuteEvents.beginDragHandler);
        ExecuteEvents.Execute(line, e, ExecuteEvents.dragHandler);
        ExecuteEvents.Execute(line, e, ExecuteEvents.endDragHandler);
        // The line passes the drag to its ScrollRect, which moves to 0.9, and no highlighter is
        // left behind.
        Assert.Equal(0.9f, scroll.verticalNormalizedPosition, 3);
        Assert.DoesNotContain(Play.children(buzz + "/Preview/Content/Words/Line(Clone)"), c => c.name == "Stabilo(Clone)");
    }

    [Fact]
    public void aFolderSortsItsWordsByKind()
    {
        // There is no constructor reset in this class, so the engine is reset here before assets
        // are built with CreateInstance.
        Engine.Reset();
        var folder = ScriptableObject.CreateInstance<SubjectFolder>();
        WordData word(bool tech, bool buzz, bool exclu) { var w = ScriptableObject.CreateInstance<WordData>(); w.isTech = tech; w.isBuzz = buzz; w.isExclu = exclu; folder.addWord(w); return w; }
        var techBuzz = word(true, true, false);
        var techExclu = word(true, false, true);
        var exclu = word(false, false, true);
        var basic = word(false, false, false);
        // Each word is listed under one kind only, with buzz ahead of tech and tech ahead of
        // exclu; words with no flag are the default words.
        Assert.Equal(new[] { techBuzz }, folder.getBuzzWords());
        Assert.Equal(new[] { techExclu }, folder.getTechWords());
        Assert.Equal(new[] { exclu }, folder.getExcluWords());
        Assert.Equal(new[] { basic }, folder.getDefaultWords());
        // removeBasicWord hands back the only default word.
        Assert.Same(basic, folder.removeBasicWord());
    }
}
