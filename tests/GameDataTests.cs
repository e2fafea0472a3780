/*
 * Tests check that starting the host imports the game's spreadsheets into linked objects. The
 * checks cover redactions with their rubriques, objectives and rewards, subjects with their
 * rubrique and pictures, and titles with one affinity per redaction and their picture links. They
 * also check how a re-import treats existing entries, and how cleanUpdate changes that.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class GameDataTests
{
    [Fact]
    public void theSpreadsheetsImportIntoLinkedData()
    {
        var host = Play.start();
        var game = host.assets.game;
        var daily = game.getRedactionById("Redaction_Daily");
        Assert.Equal(4, game.redactionsList.Count);
        Assert.Equal(new[] { "Rubrique_Politics", "Rubrique_Economy" }, daily.favoriteRubriques.Select(r => r.rubriqueId));
        Assert.Equal("Rubrique_Sport", daily.notInterestingRubriques[0].rubriqueId);
        Assert.Equal(6, daily.redactionObjectivesValues.techWordCountPerArticle);
        Assert.Equal(30, daily.redactionObjectivesValues.minSubjectTemperature);
        Assert.Equal(-20, daily.redactionRewardValues.wrongWordPenaltyReward);
        Assert.Equal(20, daily.redactionRewardValues.techWordCountPerArticleReward);

        var election = game.getSubjectById("Subject_Election");
        Assert.Equal("Rubrique_Politics", election.rubrique.rubriqueId);
        Assert.Equal(80, election.startTemperature);
        Assert.Equal(3, game.getPicturesBySubjectId("Subject_Election").Count);

        var title = (TitleData)game.titlesList.First(t => t.name == "Title_Election_1");
        // One affinity per redaction, in the order of the redaction list, so index 3 is the
        // redaction at index 3.
        Assert.Equal(new float[] { 0, -1, 0, 2 }, title.affinities.Select(a => a.affinity));
        Assert.Equal(game.getRedactionByIndex(3), title.affinities[3].redaction);
        Assert.Equal("pic_election_1", title.bestPictureData.imageFile.name);
        Assert.Equal("Picture_Election_2", title.okPictureData.pictureId);

        var firstTitle = game.titlesList[0];
        // Re-importing keeps the same object at index 0, so existing titles are reused rather than
        // rebuilt.
        game.updateAll();
        Assert.Equal(48, game.titlesList.Count);
        Assert.Same(firstTitle, game.titlesList[0]);
    }

    [Fact]
    public void aLineOfAMissingRubriqueKeepsNoRubriqueAndCleanEmptiesTheListFirst()
    {
        var game = Play.start().assets.game;
        // One subject line whose rubrique id matches no loaded rubrique.
        game.subjectsTextFile = new TextAsset("Id\tRubrique\tTemperature\nSubject_New\tRubrique_Unknown\t30\n");
        game.updateSubjects();
        // Without cleanUpdate the line is added to the 12 subjects already loaded, giving 13, and
        // the unmatched rubrique stays null.
        Assert.Equal(13, game.subjectsList.Count);
        Assert.Null(game.getSubjectById("Subject_New").rubrique);
        // With cleanUpdate the list is emptied before the import, so only the new line remains.
        game.cleanUpdate = true;
        game.updateSubjects();
        Assert.Single(game.subjectsList);
    }
}
