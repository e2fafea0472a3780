/*
 * Runs whole days through Host and checks the newsroom screen, day preparation, the clock and
 * pause, and the end-of-day warning. It also checks the recap and verdict dialogs, the game-over
 * and game-complete outcomes, and localized dialog typing.
 */
using Example;
using System.Linq;
using UnityEngine;
using Xunit;

public class DayTests
{
    [Fact]
    public void theChosenNewsroomAndItsStatsAreShown()
    {
        // Starting with choice 2 selects the association newsroom and chef index 2.
        var host = Play.start(2);
        host.wait(2.5f);
        Assert.Equal("Redaction_Assoc", host.assets.player.playerRedaction.redactionId);
        Assert.Same(host.assets.chefs[2], host.assets.player.playerChefDialogCharacterVariable.dialogCharacter);
        Assert.Equal("The Citizen's Voice, a newsroom run by an association.", Play.text("Canvas/Newsroom/Resume"));
        // The active markers under Tech and Wrong are expected to number 3 and 4.
        Assert.Equal(3, Play.children("Canvas/Newsroom/Tech").Count(m => m.activeSelf));
        Assert.Equal(4, Play.children("Canvas/Newsroom/Wrong").Count(m => m.activeSelf));
        Assert.Equal("Society", Play.text("Canvas/Newsroom/Plus1"));
        Assert.Equal("Economy", Play.text("Canvas/Newsroom/Minus1"));
        Assert.Equal("> 10°C", Play.text("Canvas/Newsroom/Temperature"));
        Assert.Equal("Editor Samir", Play.text("Canvas/Dialog/Panel/Name"));
    }

    [Fact]
    public void aDayIsPreparedRunsAndEndsWithItsVerdict()
    {
        var host = Play.start();
        var day = host.assets.dayTime;
        host.wait(1.1f);
        Assert.Equal(1, day.currentDay.Value);
        Assert.Equal(3, host.assets.redaction.todaysObjectiveData.articleCount.Value);
        // Day 1 has 3 to 4 subjects, and its daily articles are spread over the news sites with
        // none left empty.
        Assert.InRange(day.dailyNewsData.dailySubjects.Count, 3, 4);
        var sites = Resources.FindObjectsOfTypeAll<SiteController>().Where(s => host.assets.newsSites.Contains(s.siteData)).ToList();
        Assert.Equal(host.assets.articles.dailyArticles.Count, sites.Sum(s => s.articleDataList.Count));
        Assert.All(sites, s => Assert.NotEmpty(s.articleDataList));

        Play.startDay(host);
        Assert.True(day.passTime);
        host.wait(1);
        // One second after the start the clock reads 09:10, and a second spent paused leaves it
        // there.
        Assert.Equal("09:10", Play.text("Canvas/Clock/Time"));
        host.run("call Canvas/Game pauseGame true");
        host.wait(1);
        Assert.Equal("09:10", Play.text("Canvas/Clock/Time"));
        host.run("call Canvas/Game pauseGame false");

        // The warning comes 44 s later. After 10 more seconds the time stops and the recap opens
        // with its dialogs: first the end of day, then the missed-objectives verdict.
        host.wait(44);
        Assert.Equal("The day ends soon!", Play.text("Canvas/Dialog/Panel/Text"));
        host.run("key D");
        host.wait(10);
        Assert.False(day.passTime);
        Assert.True(Host.find("Canvas/Recap").activeSelf);
        Assert.Equal("The day is over.", Play.text("Canvas/Dialog/Panel/Text"));
        host.run("key D");
        Assert.Equal("Objectives missed. Do not do it again.", Play.text("Canvas/Dialog/Panel/Text"));
        host.run("key D");
        host.wait(1.5f);
        Assert.Equal(2, day.currentDay.Value);
        // Day 2 asks for 5 articles instead of 3.
        Assert.Equal(5, host.assets.redaction.todaysObjectiveData.articleCount.Value);
    }

    [Fact]
    public void missingTheObjectivesTwiceFiresThePlayer()
    {
        var host = Play.start();
        for (int d = 0; d < 2; d++)
        {
            Play.startDay(host);
            // The day is ended with the EndDay button, and the loop dismisses every dialog that
            // follows.
            host.run("click Canvas/Clock/EndDay");
            host.wait(0.2f);
            while (host.assets.game.dialogOpen.Value) host.run("key D");
        }
        Assert.True(Host.find("Canvas/GameOver").activeSelf);
        // The second miss ends the game on day 2.
        Assert.Equal(2, host.assets.dayTime.currentDay.Value);
    }

    [Fact]
    public void meetingTheObjectivesEveryDayCompletesTheGame()
    {
        var host = Play.start();
        for (int d = 1; d <= 3; d++)
        {
            Play.startDay(host);
            // 1 + 2d gives 3, 5 and 7 P presses; the first two match the day 1 and day 2 article
            // objectives asserted above.
            for (int i = 0; i < 1 + 2 * d; i++) host.run("key P");
            host.run("click Canvas/Clock/EndDay");
            host.wait(0.2f);
            while (host.assets.game.dialogOpen.Value) host.run("key D");
        }
        Assert.True(Host.find("Canvas/GameComplete").activeSelf);
        Assert.False(Host.find("Canvas/GameOver").activeSelf);
    }

    [Fact]
    public void dialogsTypeTheirStepsInTheCurrentLanguage()
    {
        var host = Play.start();
        // L switches to French before the first dialog types.
        host.run("key L");
        host.wait(2.1f);
        var text = Play.get<TMPro.TextMeshProUGUI>("Canvas/Dialog/Panel/Text");
        Assert.Equal("Bienvenue à Le Héraut Quotidien !", text.text);
        // While the step is still typing, fewer characters are visible than the text holds and
        // Next is hidden. Calling next finishes the step and shows Next.
        Assert.InRange(text.maxVisibleCharacters, 0, text.text.Length - 1);
        Assert.False(Host.find("Canvas/Dialog/Panel/Next").activeSelf);
        host.run("call Canvas/Dialog next");
        Assert.True(Host.find("Canvas/Dialog/Panel/Next").activeSelf);
        host.run("click Canvas/Dialog/Panel/Next");
        Assert.Equal("Lisez l'actu, collectez l'essentiel, écrivez.", text.text);
        host.run("key D");
        Assert.Equal("Voici les objectifs du jour.", text.text);
        // Time starts only once the last opening step is dismissed.
        Assert.False(host.assets.dayTime.passTime);
        host.run("key D");
        Assert.True(host.assets.dayTime.passTime);
        Assert.False(Host.find("Canvas/Dialog/Panel").activeSelf);
        host.run("click Canvas/Craft/Main/New");
        host.run("click Canvas/Craft/Window/Content/CraftFolder(Clone)");
        host.run("click Canvas/Craft/Page/Tip");
        Assert.Equal("Tapez les mots selon leur type.", text.text);
        var tip = host.assets.dialogs.currentDialogDataList;
        // A second Tip click while the tip is open still leaves a single step.
        host.run("click Canvas/Craft/Page/Tip");
        Assert.Single(tip.dialogDataList);
        // The first D keeps the tip shown, and the second D closes the dialog.
        host.run("key D");
        Assert.Equal("Tapez les mots selon leur type.", text.text);
        host.run("key D");
        Assert.False(host.assets.game.dialogOpen.Value);
    }
}
