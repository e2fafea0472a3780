/*
 * Tests cover the tools and screen helpers that start with the host. These include tutorials and
 * help pages, relocalizing on a language switch, cursor tools and hover cursors, and the magnifier
 * with its trail. They also cover sounds and volume, credits built from a file, the debug keys,
 * and small UI helpers for key labels, edge scrolling, canvas groups, masks, text bubbles, colors
 * and picture highlights. Most tests wait a short time after starting the host before asserting.
 */
using System.Linq;
using Example;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class ToolsTests
{
    [Fact]
    public void tutorialsAreUndoneAtANewGameAndBrowsedInTheHelpPages()
    {
        var host = Play.start();
        host.wait(0.2f);
        var tutorials = host.assets.tutorials;
        tutorials.tutorials[0].requestShowTuto();
        // Requesting a tutorial marks it done and opens its popup.
        Assert.True(tutorials.tutorials[0].isDone);
        Assert.Equal("Collect", Play.text("Canvas/TutoPopup/Page/Title"));
        host.run("click Canvas/TutoPopup/Page/Close");
        Assert.False(Host.find("Canvas/TutoPopup/Page").activeSelf);
        // init clears every done flag and hides the tutorial.
        tutorials.init();
        Assert.False(tutorials.showTuto.Value);
        Assert.All(tutorials.tutorials, t => Assert.False(t.isDone));

        Assert.Equal("1 / 3", Play.text("Canvas/Help/Index"));
        // On the first page there is nothing before it.
        Assert.False(Play.get<Button>("Canvas/Help/Previous").interactable);
        host.run("click Canvas/Help/Next");
        host.run("click Canvas/Help/Next");
        host.run("click Canvas/Help/Next");
        // Three Next clicks from page 1 stop at page 3, the last one.
        Assert.Equal("3 / 3", Play.text("Canvas/Help/Index"));
        Assert.Equal("Order a reportage on a subject.", Play.text("Canvas/Help/TutoPage/Page/Text"));
        Assert.Equal("tuto_command", Play.get<Image>("Canvas/Help/TutoPage/Page/Image").sprite.name);
        Assert.False(Play.get<Button>("Canvas/Help/Next").interactable);

        // Only the first Page child starts active; Next moves the active page to the second.
        Assert.Equal(new[] { true, false, false }, Play.children("Canvas/Pages").Where(p => p.name.StartsWith("Page")).Select(p => p.activeSelf));
        host.run("click Canvas/Pages/Next");
        Assert.Equal(new[] { false, true, false }, Play.children("Canvas/Pages").Where(p => p.name.StartsWith("Page")).Select(p => p.activeSelf));
        Assert.Equal("2 / 3", Play.text("Canvas/Pages/Index"));
    }

    [Fact]
    public void switchingTheLanguageRelocalizesTheScreens()
    {
        var host = Play.startDay(Play.start());
        host.run("click Canvas/Tabs/Tab_Reportages");
        host.run("key L");
        // One press of L moves to index 1, French.
        Assert.Equal("Français", host.assets.localization.languages[host.assets.localization.currentLanguage]);
        Assert.Equal("Le Héraut Quotidien : de l'info sérieuse, sans erreur.", Play.text("Canvas/Newsroom/Resume"));
        Assert.Equal("Politique", Play.text("Canvas/Newsroom/Plus1"));
        Assert.Equal("Stagiaire", Play.text("Canvas/Career/XpRank"));
        Assert.Equal("Enquête", Play.children("Canvas/NewsFeed/Site_Reportages/List/Command/Reportages")[1].transform.Find("Title").GetComponent<TMPro.TMP_Text>().text);
        Assert.Equal("Vide", Play.text("Canvas/Craft/Page/Title/Text"));
        host.run("key L");
        // A second L returns to English, and the craft title follows.
        Assert.Equal("Empty", Play.text("Canvas/Craft/Page/Title/Text"));
    }

    [Fact]
    public void aCursorToolIsToggledAndAHoverChangesTheCursor()
    {
        var host = Play.start();
        host.wait(0.2f);
        var cursors = host.assets.cursors;
        Assert.Equal("cursor_default", Cursor.texture.name);
        host.run("click Canvas/Tools/Tool_Verif");
        host.run("click Canvas/Tools/Tool_Select");
        // The tool toggles exclude each other, so turning Select on turns Verif off.
        Assert.False(Play.get<Toggle>("Canvas/Tools/Tool_Verif").isOn);
        Assert.Same(host.assets.selectCursor, cursors.currentCursorId);
        Assert.True(Host.find("Canvas/Tools/Tool_Select/Selected").activeSelf);
        Assert.True(Host.find("Canvas/Tools/Visual_Select/Active").activeSelf);
        Assert.Equal("cursor_select", Cursor.texture.name);
        var hover = Host.find("Canvas/Tools/Hover");
        ExecuteEvents.Execute(hover, new PointerEventData(null), ExecuteEvents.pointerEnterHandler);
        // Hovering the Hover object shows the verif cursor and visual without changing the current
        // tool.
        Assert.Equal("cursor_verif", Cursor.texture.name);
        Assert.True(Host.find("Canvas/Tools/Visual_Verif/Active").activeSelf);
        ExecuteEvents.Execute(hover, new PointerEventData(null), ExecuteEvents.pointerExitHandler);
        // Leaving it brings back the selected tool's cursor.
        Assert.Same(host.assets.selectCursor, cursors.currentCursorId);
        host.run("click Canvas/Tools/Tool_Select");
        // A second click on Select turns it off and falls back to the default cursor.
        Assert.Same(cursors.defaultCursorId, cursors.currentCursorId);
        Assert.False(Host.find("Canvas/Tools/Tool_Select/Selected").activeSelf);
        host.run("key Mouse0");
        host.wait(0.1f);
        // One Mouse0 press plays mouseDown and then mouseUp, as recorded in order by
        // AudioSource.played.
        Assert.Equal(new[] { "mouseDown", "mouseUp" }, AudioSource.played.Where(p => p.StartsWith("mouse")));
    }

    [Fact]
    public void theMagnifierShowsWhenOpenStaysOnScreenAndLeavesATrail()
    {
        var host = Play.start();
        host.wait(0.2f);
        host.run("click Canvas/MagnifierButton");
        // The button alone does not show the magnifier; MagnifierOpen does.
        Assert.False(Host.find("Canvas/MagnifierArea/Magnifier/Active").activeSelf);
        host.run("click Canvas/MagnifierOpen");
        Assert.True(Host.find("Canvas/MagnifierArea/Magnifier/Active").activeSelf);
        Assert.True(Host.find("Canvas/MagnifierSimple/Active").activeSelf);

        var magnifier = Host.find("Canvas/MagnifierArea/Magnifier").GetComponent<RectTransform>();
        Host.drag(magnifier.gameObject, 0, 5000);
        // Dragging 5000 units away leaves it stopped at (1710, 210), so it stays on screen.
        Assert.Equal(new Vector2(1710, 210), magnifier.anchoredPosition);
        magnifier.anchoredPosition = new Vector2(500, 600);
        host.wait(0.1f);
        var controller = magnifier.GetComponent<MagnifierController>();
        Assert.Same(controller.snapShot, Play.get<RawImage>("Canvas/MagnifierArea/Magnifier/Active/Result").texture);
        // At position (500, 600) the snapshot grabs a 200 by 200 area at (500, 480) and is shown
        // as the result texture.
        Assert.Equal(new Rect(500, 480, 200, 200), controller.snapShot.grabbedRect);

        host.wait(4);
        int trail = Play.children("Canvas/MagnifierArea/Stencils").Length;
        // The stencil count grows with time, and the ranges allow for timing slack.
        Assert.InRange(trail, 8, 11);
        host.assets.player.magnifierLevel.Value = 1;
        host.wait(4);
        // With level 1 the next 4 seconds add about ten more stencils.
        Assert.InRange(Play.children("Canvas/MagnifierArea/Stencils").Length, 18, 21);
        host.run("click Canvas/MagnifierOpen");
        // A second MagnifierOpen closes it.
        Assert.False(Host.find("Canvas/MagnifierArea/Magnifier/Active").activeSelf);
    }

    [Fact]
    public void soundsPlayFromTheirHolderAndTheVolumeIsInDecibels()
    {
        var host = Play.start();
        host.assets.audio.playByName("CollectItem");
        var sound = Host.find("AudioManager").transform.GetChild(0);
        Assert.Equal("CollectItem", sound.GetComponent<AudioSource>().clip.name);
        // The sound plays at once from a new child of AudioManager, which is removed after 1.6
        // seconds.
        Assert.Equal(new[] { "CollectItem" }, AudioSource.played);
        host.wait(1.6f);
        Assert.Equal(0, Host.find("AudioManager").transform.childCount);
        // A delay of 1 second means the sound has not played at 0.5 seconds but has by 1.1
        // seconds.
        host.assets.audio.playByName("Increase", 1f);
        host.wait(0.5f);
        Assert.DoesNotContain("Increase", AudioSource.played);
        host.wait(0.6f);
        Assert.Contains("Increase", AudioSource.played);
        host.run("call Canvas/Volume setVolume 0.5");
        host.assets.mixer.GetFloat("MasterVolume", out float volume);
        // The linear volume becomes decibels: 20 × log10(0.5) ≈ -6.02.
        Assert.Equal(-6.02f, volume, 2);
    }

    [Fact]
    public void theCreditsShowEachLineOfTheFile()
    {
        var host = Play.start();
        host.wait(0.2f);
        var lines = Play.children("Canvas/Credits/Lines");
        // Each line of the credits file makes a title, text or logo clone, in file order.
        Assert.Equal(new[] { "CreditTitle(Clone)", "CreditText(Clone)", "CreditText(Clone)", "CreditLogo(Clone)", "CreditTitle(Clone)" }, lines.Select(l => l.name));
        Assert.Equal("Credits", lines[0].GetComponent<TMPro.TMP_Text>().text);
        Assert.Equal("Code: the newsroom team", lines[2].GetComponent<TMPro.TMP_Text>().text);
        Assert.Equal("logo_studio", lines[3].GetComponent<Image>().sprite.name);
        host.run("key L");
        // The last title relocalizes when L switches to French.
        Assert.Equal("Merci d'avoir joué", lines[4].GetComponent<TMPro.TMP_Text>().text);
        host.run("click Canvas/Credits/Clear");
        Assert.Empty(Play.children("Canvas/Credits/Lines"));
    }

    [Fact]
    public void eachDebugKeyDoesWhatItSays()
    {
        var host = Play.startDay(Play.start());
        var player = host.assets.player;
        host.run("key Space");
        host.run("click Canvas/Tabs/Tab_BuzzFeed");
        Host.click(Play.children("Canvas/NewsFeed/Site_BuzzFeed/List/Articles")[0]);
        var folder = host.assets.subjects.GetCurrentSubjectFolder();
        host.run("key Space");
        // Space after opening an article fills the current folder with words.
        Assert.NotEmpty(folder.getAllWords());
        host.run("key Space LeftShift");
        // Space with LeftShift collects 4 titles and 3 pictures.
        Assert.Equal(4, folder.GetTitles().Count);
        Assert.Equal(3, folder.GetPictures().Count);
        host.run("key KeypadPlus");
        Assert.Equal(11, host.assets.dayTime.minutesPerSec.Value);
        host.run("key KeypadMinus");
        host.run("key KeypadMinus");
        // KeypadPlus raises minutesPerSec from 10 to 11, and two KeypadMinus presses lower it to
        // 9.
        Assert.Equal(9, host.assets.dayTime.minutesPerSec.Value);
        host.run("key P");
        Assert.Equal(1, player.currentObjectiveData.articleCount.Value);
        host.run("key Alpha1");
        Assert.Equal(50, player.experience.Value);
        host.run("key Alpha2");
        host.run("key Alpha3");
        host.run("key Alpha3");
        Assert.Equal(10, player.reputation.Value);
        player.dailyObjectiveFailedCount.Value = 1;
        host.run("key Alpha0");
        // Alpha0 clears the failed daily objective count.
        Assert.Equal(0, player.dailyObjectiveFailedCount.Value);
        host.run("key L");
        Assert.Equal(1, host.assets.localization.currentLanguage);
        host.run("key W");
        Assert.True(Host.find("Canvas/GameComplete").activeSelf);
        host.run("key X");
        // W shows the game-complete screen and X the game-over screen.
        Assert.True(Host.find("Canvas/GameOver").activeSelf);
    }

    [Fact]
    public void keyboardButtonsAndScreenHelpersDoTheirWork()
    {
        var host = Play.writeArticle(out var folder);
        // The tech typing button is labeled with its key, T.
        Assert.Equal("T", Play.text("Canvas/Craft/Page/TypeTech/Key"));
        int basics = folder.getDefaultWords().Count;
        host.run("key A");
        // Typing with A uses up one default word.
        Assert.Equal(basics - 1, folder.getDefaultWords().Count);

        Input.mousePosition = new Vector3(1920, 100);
        host.wait(0.5f);
        Assert.InRange(Play.get<ScrollRect>("Canvas/Main").horizontalNormalizedPosition, 0.8f, 1f);
        // At the right screen edge the main view scrolls right, and the mouse follower sits at the
        // mouse plus (5, -5).
        Assert.Equal(new Vector3(1925, 95), Host.find("Canvas/MouseFollower").transform.position);

        var groups = Play.get<CanvasGroup>("Canvas/Groups");
        groups.alpha = 0.3f;
        groups.interactable = false;
        host.wait(0.1f);
        Assert.Equal(0.3f, Play.get<CanvasGroup>("Canvas/Groups/Slave").alpha);
        // The Slave group copies the alpha and interactable values of the group above it after a
        // frame.
        Assert.False(Play.get<CanvasGroup>("Canvas/Groups/Slave").interactable);

        Assert.False(Play.get<Mask>("Canvas/Mask").enabled);
        Assert.False(Play.get<Image>("Canvas/Mask").enabled);
        // The Mask and its Image are turned off in favor of RectMask2D.
        Assert.True(Play.get<RectMask2D>("Canvas/Mask").enabled);

        var bubble = Play.get<CopyTextBounds>("Canvas/Dialog/Panel/Bubble");
        bubble.refText.text = "abcd\nab";
        bubble.updateSize();
        // The bubble resizes to match the two-line reference text, here 40 by 40.
        Assert.Equal(new Vector2(40, 40), bubble.GetComponent<RectTransform>().sizeDelta);

        host.assets.player.reputation.Value = 500;
        // A reputation of 500 turns the amount text green.
        Assert.Equal(new Color(0, 1, 0), Play.get<TMPro.TMP_Text>("Canvas/Career/ReputAmount").color);

        var picture = Play.get<PictureController>("Canvas/NewsFeed/Site_BuzzFeed/Preview/Picture");
        Host.drag(picture.gameObject, 10, 300);
        // Dragging across the picture adds highlight objects under it.
        Assert.NotEmpty(picture.GetComponentsInChildren<HighlightObject>());
        picture.destroyStabilos();
        host.wait(0.1f);
        // destroyStabilos removes them once a frame has passed.
        Assert.Empty(picture.GetComponentsInChildren<HighlightObject>());
    }
}
