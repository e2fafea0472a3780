/*
 * Drives the game through Host commands and checks the career side: experience levels and
 * competence points, the upgrades that spend those points, the reputation warning and dismissal,
 * and the end-of-day recap.
 */
using System.Linq;
using Example;
using UnityEngine;
using Xunit;

public class CareerTests
{
    [Fact]
    public void experienceGivesCompetencePointsThatUpgradesSpend()
    {
        var host = Play.startDay(Play.start());
        var player = host.assets.player;
        // Two Alpha1 presses are expected to reach level 2 (100 xp) and grant one competence
        // point.
        host.run("key Alpha1");
        host.run("key Alpha1");
        Assert.Equal(2, player.getPlayerXpLevel());
        Assert.Equal(1, player.competencePoints.Value);
        // The gain first shows as bubbles and "+100"; the visual values catch up only after the 3
        // s wait.
        host.run("call Canvas/Career checkRefresh");
        Assert.NotEmpty(Play.children("Canvas/Career/XpBubbles/Bubbles"));
        Assert.Equal("+100", Play.text("Canvas/Career/XpBubbles/Gain"));
        host.wait(3);
        Assert.Empty(Play.children("Canvas/Career/XpBubbles/Bubbles"));
        Assert.Equal(100, player.experienceVisual.Value);
        Assert.Equal("Level 2", Play.text("Canvas/Career/XpLevel"));
        Assert.Equal("Junior reporter", Play.text("Canvas/Career/XpRank"));
        Assert.Equal("Reporter", Play.text("Canvas/Career/XpRankNext"));
        // Shows total experience against the next level's threshold, which is 250 for level 3.
        Assert.Equal("100 / 250", Play.text("Canvas/Career/XpAmount"));
        Assert.Equal(1, player.competencePointsVisual.Value);
        Assert.Equal("1", Play.text("Canvas/Career/AvailableComp"));

        Assert.True(Play.get<UnityEngine.UI.Button>("Canvas/Career/Reporter/Upgrade").interactable);
        // Spending the only point raises the reporter level, and with it the command point
        // maximum, to 2. The preview button then stays disabled, and clicking it changes nothing.
        host.run("click Canvas/Career/Reporter/Upgrade");
        Assert.Equal(1, player.reporterLvl.Value);
        Assert.Equal(2, player.getMaxCommandPoints());
        Assert.Equal(2, player.commandPoints.Value);
        Assert.False(Play.get<UnityEngine.UI.Button>("Canvas/Career/Preview/Upgrade").interactable);
        host.run("click Canvas/Career/Preview/Upgrade");
        Assert.Equal(0, player.previewLevel.Value);
        Assert.Equal(1, player.competencePointsUsed.Value);
    }

    [Fact]
    public void levelsAndUpgradesFollowTheirThresholds()
    {
        var host = Play.start();
        var player = host.assets.player;
        // These are the thresholds for levels 1 to 4; 249 xp is still level 2, and 250 reaches
        // level 3.
        Assert.Equal(new[] { 0f, 100, 250, 475 }, new[] { 1, 2, 3, 4 }.Select(player.requiredXpForLvl));
        Assert.Equal(new[] { 0f, 100, 200, 350 }, new[] { 1, 2, 3, 4 }.Select(player.requiredReputForLvl));
        Assert.Equal(new[] { 1, 2, 2, 3 }, new[] { 99f, 100, 249, 250 }.Select(player.getPlayerLvlForXp));
        // 175 lies halfway between the level 2 and 3 thresholds (100 and 250), so the completion
        // is 0.5.
        Assert.Equal(0.5f, player.getXpCompletion(175));
        player.addPlayerXp(1000);
        // With ample xp, five upgrade calls are expected to stop at preview level 3, which gives
        // an extent of 7.
        for (int i = 0; i < 5; i++) player.upgradePreviewLvl();
        Assert.Equal(3, player.previewLevel.Value);
        Assert.Equal(7, player.getPreviewExtent());
        player.reputation.Value = 500;
        player.computeSalary();
        // At reputation 500 the expected salary is 3 * 3 * 1000 = 9000.
        Assert.Equal((int)(3 * 3 * 1000f), player.salary.Value);
    }

    [Fact]
    public void reputationCrossingItsThresholdsBringsTheWarningThenTheGameOver()
    {
        var host = Play.startDay(Play.start());
        // After one Alpha3 press there is no warning yet at 9 s; the warning dialog is up by 10.5
        // s.
        host.run("key Alpha3");
        host.wait(9);
        Assert.False(host.assets.game.dialogOpen.Value);
        host.wait(1.5f);
        Assert.Equal("Our reputation is falling!", Play.text("Canvas/Dialog/Panel/Text"));
        host.run("key D");
        // A second drop brings the dismissal dialog, and closing it shows the GameOver screen.
        host.run("key Alpha3");
        host.wait(10.5f);
        Assert.Equal("Our reputation is ruined. You are fired.", Play.text("Canvas/Dialog/Panel/Text"));
        host.run("key D");
        Assert.True(Host.find("Canvas/GameOver").activeSelf);
    }

    [Fact]
    public void theEndOfDayRecapShowsTheCareerAndTheSalary()
    {
        var host = Play.startDay(Play.start());
        host.run("key Alpha1");
        host.run("key Alpha2");
        host.assets.dayTime.goToEndOfDay();
        host.wait(0.2f);
        Assert.Equal("Level 1", Play.text("Canvas/Recap/XpLevel"));
        Assert.Equal("Noticed", Play.text("Canvas/Recap/ReputRank"));
        Assert.Equal("Noticed", Play.text("Canvas/Recap/Simple/ReputRank"));
        Assert.Equal(0.5f, Play.get<UnityEngine.UI.Image>("Canvas/Recap/XpFill").fillAmount);
        Assert.Equal("110 / 200", Play.text("Canvas/Recap/ReputAmount"));
        // The expected salary repeats the formula: reputation 110 out of 500, times 2, plus 1,
        // then times 3 and 50.
        int salary = (int)(((110 / 500f) * 2 + 1) * 3 * 50);
        Assert.Equal(salary.ToString(), Play.text("Canvas/Recap/Salary"));
    }
}
