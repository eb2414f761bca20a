/*
 * Plays the game's jobs end to end through the host. Each test either launches at the Start scene,
 * or sets GameReferrer's statics and opens one scene directly. It then sends text commands to the
 * host through Play and checks sprites, texts, scene names, GameReferrer and PlayerPrefs. The
 * chosen option shows by a sprite name carrying "_c", as icons8-2 against icons8-2_c. GameTest
 * resets the shared statics and the prefs file before each test, and because of that shared state
 * the tests run one at a time.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;
using static GameReferrer.Categories;

/// <summary>
/// One test a job of the game, played through the host's scenes.
/// </summary>
public class JobTests : GameTest
{
    [Fact]
    public void CategoriesAreToggledSavedAndShuffledIntoTheRounds()
    {
        Launch();
        // With an empty prefs file, America starts chosen and Europe does not.
        Assert.Equal("icons8-0_c_withoutborder", SpriteOf(Find("America")));
        Assert.Equal("icons8-0_withoutborder", SpriteOf(Find("Europe")));
        Play("click Settings", "click Back");
        // The counter reads 2 after the launch and one trip to Settings and back, so coming back
        // to Start counts as an opening too.
        Assert.Equal(2, PlayerPrefs.GetInt("openCounter"));

        // Clicking every category that shows the chosen sprite deselects them all, which leaves
        // nothing selected for the checks below.
        foreach (CategoryItem item in UnityEngine.Object.FindObjectsOfType(typeof(CategoryItem)))
        {
            if (SpriteOf(item.gameObject) == "icons8-0_c_withoutborder")
            {
                Play("click " + item.name);
            }
        }
        // With no category chosen, Continue is disabled, and a click on it leaves the game at
        // Start.
        Assert.False(Enabled("Continue"));
        Play("click Continue");
        Assert.Equal("Start", Engine.SceneName);

        Play("click Movies", "click Mars", "click Continue");
        Assert.Equal("PlayerAndStar", Engine.SceneName);
        // The saved form lists the two categories' numbers, each followed by a bar.
        Assert.Equal("1|14|", PlayerPrefs.GetString("SelectedCategories"));
        // The rounds' order is shuffled, so the list is sorted before the compare, and the current
        // category must be whichever came first.
        Assert.Equal(new[] { DATE_MOVIES, MAP_MARS }, GameReferrer.QuestionTypes.OrderBy(c => c));
        Assert.Equal(GameReferrer.QuestionTypes[0], GameReferrer.CurrentQuestionType);

        // Escape from PlayerAndStar goes back to Start, where Mars still shows as chosen; a second
        // Escape at Start ends the game, and Host.Run reports that as "Bye.".
        Play("key Escape");
        Assert.Equal("icons8-0_c_withoutborder", SpriteOf(Find("Mars")));
        Assert.Equal("Bye.", Play("key Escape"));
    }

    [Fact]
    public void SettingsSaveTheLanguageAndUnitsAndTranslateTheScreen()
    {
        Launch();
        Play("click Settings");
        // The defaults follow the en-US culture that GameTest sets: English and Miles.
        Assert.Equal("icons8-0_long_c", SpriteOf(Find("English")));
        Assert.Equal("icons8-0_long_c", SpriteOf(Find("Miles")));

        // The choice translates the Settings screen at once, without leaving it, and each pair
        // swaps its chosen sprite.
        Play("click German", "click Kilometers");
        Assert.Equal("Einstellungen", TextOf(Find("Title")));
        Assert.Equal("Zurück", TextOf(Find("Back")));
        Assert.Equal("icons8-0_long", SpriteOf(Find("English")));
        Assert.Equal("icons8-0_long_c", SpriteOf(Find("German")));
        Assert.Equal("icons8-0_long_c", SpriteOf(Find("Kilometers")));
        Assert.Equal("icons8-0_long", SpriteOf(Find("Miles")));
        Assert.Equal("German", PlayerPrefs.GetString("language"));
        Assert.Equal("km", PlayerPrefs.GetString("units"));

        Play("key Escape");
        // The language also carries over to Start, whose People label reads Personen.
        Assert.Equal("Personen", TextOf(Find("People")));
    }

    [Fact]
    public void PlayersAndStarsMakeThePlayers()
    {
        // Set before launching, player_1_avatar belongs to the second player, counting from zero,
        // as the avatar list below shows.
        PlayerPrefs.SetString("player_1_avatar", "icons8-spy");
        Launch();
        Play("click Continue");
        // The defaults are 2 players and 10 stars.
        Assert.Equal("icons8-2_c", SpriteOf(Find("Players2")));
        Assert.Equal("icons8-10_c", SpriteOf(Find("Stars10")));

        Play("click Players3", "click Stars15");
        Assert.Equal("icons8-2", SpriteOf(Find("Players2")));
        Assert.Equal("icons8-3_c", SpriteOf(Find("Players3")));
        Assert.Equal("icons8-15_c", SpriteOf(Find("Stars15")));
        Play("click Continue");
        Assert.Equal("Lobby", Engine.SceneName);
        Assert.Equal(15, GameReferrer.StarsNeeded);
        // Only the second player takes the saved avatar; the others keep the defaults. The pins
        // follow the players' order whatever the avatars are.
        Assert.Equal(new[] { "icons8-einstein", "icons8-spy", "icons8-santa 1" }, GameReferrer.players.Select(p => p.resourceName));
        Assert.Equal(new[] { "icons8-pin", "icons8-pin_dark", "icons8-pin_green" }, GameReferrer.players.Select(p => p.pinResourceName));
        Assert.Equal(3, PlayerPrefs.GetInt("numberOfPlayers"));
        Assert.Equal(15, PlayerPrefs.GetInt("numberOfStars"));
    }

    [Fact]
    public void RateDialogShowsOnTheFifthOpening()
    {
        // Standard output is swapped because the stub's OpenURL prints there; the finally block
        // restores it so that later tests write normally.
        TextWriter standardOutput = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try
        {
            // A counter of 4 before launching makes this the fifth opening, and the dialog is
            // there once Continue is clicked.
            PlayerPrefs.SetInt("openCounter", 4);
            Launch();
            Play("click Continue");
            Assert.NotNull(Find("RateDialogCanvas"));
            Play("click DialogOkButton");
            Assert.Null(Find("RateDialogCanvas"));
            Assert.StartsWith("Opening https://play.google.com/store/apps/details?id=", output.ToString());

            // The counter is set back to 4. Escape and Continue open the dialog again, and this
            // time Cancel closes it; the next round trip shows no dialog at all.
            PlayerPrefs.SetInt("openCounter", 4);
            Play("key Escape", "click Continue", "click DialogCancelButton");
            Assert.Null(Find("RateDialogCanvas"));
            Play("key Escape", "click Continue");
            Assert.Null(Find("RateDialogCanvas"));
            // Exactly one "Opening" line was printed, so Cancel opened nothing.
            Assert.Single(output.ToString().Split('\n'), line => line.StartsWith("Opening"));
        }
        finally
        {
            Console.SetOut(standardOutput);
        }
    }

    [Fact]
    public void LobbyShowsARowAPlayerAndStartsTheFirstRound()
    {
        // The one saved category, 13, is what takes the first round into MapQuiz below.
        PlayerPrefs.SetString("SelectedCategories", "13|");
        Launch();
        Play("click Continue", "click Continue");
        Button[] rows = Find("Grid").GetComponentsInChildren<Button>();
        // One row per player, in order, with the two default players' names and avatars.
        Assert.Equal(new[] { "Player 1", "Player 2" }, rows.Select(r => TextOf(r.gameObject)));
        Assert.Equal(new[] { "icons8-einstein", "icons8-old_woman_skin_type_1_2" }, rows.Select(r => SpriteOf(r.gameObject)));

        // The second row opens Characters to edit player index 1.
        Play("click PlayerRow(Clone) 2");
        Assert.Equal("Characters", Engine.SceneName);
        Assert.Equal(1, GameReferrer.CurrentUserEdit);
        // The two Escapes step back through Lobby to PlayerAndStar; clicking Continue twice goes
        // forward again and starts the round with player 0.
        Play("key Escape", "key Escape");
        Assert.Equal("PlayerAndStar", Engine.SceneName);
        Play("click Continue", "click Continue");
        Assert.Equal("MapQuiz", Engine.SceneName);
        Assert.Equal(0, GameReferrer.CurrentPlayerIndex);
    }

    [Fact]
    public void AvatarsTakenAreDisabledAndAPickIsSaved()
    {
        Launch();
        Play("click Continue", "click Continue", "click PlayerRow(Clone) 2");
        // The avatars already held by the two players are disabled.
        Assert.False(Enabled("Einstein"));
        Assert.False(Enabled("OldWoman"));
        Assert.True(Enabled("Spy"));

        // The pick goes back to Lobby at once, is saved under the edited player's key and shows in
        // that player's row.
        Play("click Spy");
        Assert.Equal("Lobby", Engine.SceneName);
        Assert.Equal("icons8-spy", PlayerPrefs.GetString("player_1_avatar"));
        Assert.Equal("icons8-spy", SpriteOf(Find("Grid").GetComponentsInChildren<Button>()[1].gameObject));
    }

    [Fact]
    public void RankingRightPicksPassTheTurnAndTheLastGivesEveryoneAStar()
    {
        // The state is set directly: two players with no stars and a single category, so
        // QuestionQuiz opens without the menus.
        Players(0, 0);
        Category(DATE_PEOPLE);
        Open("QuestionQuiz");
        Assert.Matches("^Which are the 4 (oldest|youngest) personalities\\?$", TextOf(Find("QuestionText")));
        // Button names count from 1 while answerOptions counts from 0, hence the + 1 when a name
        // is built; this gathers the indexes of the right options among the 8.
        int[] right = Enumerable.Range(0, 8).Where(i => Quiz.answerOptions[i].correct).ToArray();

        GameObject first = Find("Answer" + (right[0] + 1));
        Play("click " + first.name);
        Color green;
        // A right pick turns the button green and reveals the option's name and value.
        ColorUtility.TryParseHtmlString(Colors.Green, out green);
        Assert.Equal(green, first.GetComponent<Image>().color);
        Assert.Equal(Quiz.answerOptions[right[0]].name + " " + Quiz.answerOptions[right[0]].value, TextOf(first));
        // The turn passes to the second player after a right pick, and Continue is not there yet.
        Assert.Equal("icons8-old_woman_skin_type_1_2", SpriteOf(Find("PlayerAvatarImage")));
        Assert.Null(Find("Continue"));

        // Picking the remaining right options ends the round with a star for each player and every
        // answer locked.
        Play(right.Skip(1).Select(i => "click Answer" + (i + 1)).ToArray());
        Assert.Equal(new[] { 1, 1 }, GameReferrer.players.Select(p => p.stars));
        Assert.All(Quiz.Answers, a => Assert.False(a.GetComponent<Button>().interactable));
        Play("click Continue");
        Assert.Equal("Score", Engine.SceneName);
    }

    [Fact]
    public void MapRoundShowsTheSpotAndStarsTheClosest()
    {
        Players(0, 0);
        Category(MAP_AMERICA);
        // With km saved, distances print in kilometres.
        PlayerPrefs.SetString("units", "km");
        Open("MapQuiz");
        Assert.Matches("^Where is .+\\?$", TextOf(Find("Question")));

        // The first player taps exactly on the spot.
        TapFromSpot(0);
        Play("click NextPlayerButton");
        // After NextPlayerButton, the second player's avatar and dark pin are shown.
        Assert.Equal("icons8-old_woman_skin_type_1_2", MapQuiz.Avatar.sprite.name);
        Assert.Equal("icons8-pin_dark", SpriteOf(Find("Pin")));
        // The second tap lands 300 px from the spot on the side toward the screen's middle (960 of
        // 1920); a spot at x 1400, for example, gets a tap 300 px to its left.
        float away = MapQuiz.Destination.rectTransform.position.x > 960 ? -300 : 300;
        TapFromSpot(away);
        Play("click NextPlayerButton");

        Assert.Equal("usa_borders", SpriteOf(Find("MapImage")));
        Assert.NotNull(Find("Destination"));
        // Only the closest player, the first, gets a star.
        Assert.Equal(new[] { 1, 0 }, GameReferrer.players.Select(p => p.stars));
        GameObject[] rows = Enumerable.Range(0, 2).Select(i => MapQuiz.ResultRows.transform.GetChild(i).gameObject).ToArray();
        Assert.Equal(new[] { "icons8-einstein", "icons8-old_woman_skin_type_1_2" }, rows.Select(r => r.GetComponentInChildren<Image>().sprite.name));
        // The closest player's row holds one more Image than the other's.
        Assert.Equal(new[] { 2, 1 }, rows.Select(r => r.GetComponentsInChildren<Image>().Length));
        Assert.Equal("0km", TextOf(rows[0]));
        // The miss is 300 px times 3.754 times the map's scale, with one unit of slack for
        // rounding; at scale 1 that is 1126, so 1125 to 1127 passes.
        Assert.InRange(int.Parse(TextOf(rows[1]).Replace("km", "")), (int)(300 * 3.754f * MapQuiz.map.GetScale()) - 1, (int)(300 * 3.754f * MapQuiz.map.GetScale()) + 1);

        // Return then Continue leads on to Score.
        Play("key Return", "click Continue");
        Assert.Equal("Score", Engine.SceneName);
    }

    [Fact]
    public void ScoreRanksThePlayersAndATapStartsTheNextRound()
    {
        // Player index 1 has 2 stars and is listed as a winner of the round; the current category
        // is DATE_PEOPLE, the last one added.
        Players(1, 2);
        GameReferrer.StarsNeeded = 5;
        GameReferrer.WinnnerIds.Add(1);
        Category(MAP_EUROPE);
        Category(DATE_PEOPLE);
        GameReferrer.CurrentPlayerIndex = 1;
        Open("Score");

        Transform rows = Find("Rows").transform;
        // Rows are ranked by stars, so the second player comes first. Being in WinnnerIds gives
        // that row "+1" and a filled star, and the other row's second text stays empty.
        Assert.Equal("icons8-old_woman_skin_type_1_2", rows.GetChild(0).GetComponentInChildren<Image>().sprite.name);
        Assert.Equal(new[] { "2", "+1" }, rows.GetChild(0).GetComponentsInChildren<Text>().Select(t => t.text));
        Assert.Equal("icons8-filled_star", rows.GetChild(0).GetComponentsInChildren<Image>()[1].sprite.name);
        Assert.Equal(new[] { "1", "" }, rows.GetChild(1).GetComponentsInChildren<Text>().Select(t => t.text));
        Assert.Equal("5", TextOf(Find("ScoreText")));

        // A tap starts the next round with player 0, moving on to MAP_EUROPE and so to MapQuiz.
        Play("tap 10 10");
        Assert.Equal("MapQuiz", Engine.SceneName);
        Assert.Equal(0, GameReferrer.CurrentPlayerIndex);
        Assert.Equal(MAP_EUROPE, GameReferrer.CurrentQuestionType);
    }

    [Fact]
    public void ASingleLeaderAtTheTargetEndsTheGameWithTheWinner()
    {
        // The second player alone has reached the target of 5.
        Players(3, 5);
        GameReferrer.StarsNeeded = 5;
        Open("Score");
        Assert.Equal("Congratulation", TextOf(Find("Headline")));
        Assert.Equal("Tap anywhere to finish", TextOf(Find("ContinueText")));
        Assert.Null(Find("Trophy"));
        Assert.NotNull(Find("Confetti"));
        // The stub's AudioSource reports playing once Play has been called, so this shows the
        // winner sound was started.
        Assert.True(Find("WinnerSound").GetComponent<AudioSource>().isPlaying);

        Play("tap 10 10");
        Assert.Equal("Congratulation", Engine.SceneName);
        Assert.Equal("icons8-old_woman_skin_type_1_2", SpriteOf(Find("WinnerImage")));
        // A tap in Congratulation right after arriving keeps the game there.
        Play("tap 10 10");
        Assert.Equal("Congratulation", Engine.SceneName);
        Play("key Escape");
        Assert.NotNull(Find("DialogCanvas"));
        // After Cancel and a one-second wait, a tap leads to Start.
        Play("click DialogCancelButton", "wait 1", "tap 10 10");
        Assert.Equal("Start", Engine.SceneName);
    }

    [Fact]
    public void QuitDialogOkGoesToStartAndCancelHandsTheFocusBack()
    {
        // With a joystick connected, the game gives a button focus, here the first answer.
        Engine.Joysticks = new[] { "Gamepad" };
        Players(0, 0);
        Category(DATE_MOVIES);
        Open("QuestionQuiz");
        Assert.Equal("Answer1", EventSystem.current.currentSelectedGameObject.name);

        Play("key Escape");
        Assert.NotNull(Find("DialogCanvas"));
        // The dialog takes the focus on Cancel; a second Escape closes it and hands the focus back
        // to Answer1.
        Assert.Equal("DialogCancelButton", EventSystem.current.currentSelectedGameObject.name);
        Play("key Escape");
        Assert.Null(Find("DialogCanvas"));
        Assert.Equal("Answer1", EventSystem.current.currentSelectedGameObject.name);

        // PauseButton opens the same dialog, and OK goes to Start.
        Play("click PauseButton", "click DialogOkButton");
        Assert.Equal("Start", Engine.SceneName);
    }

    [Fact]
    public void TextsAndUnitsFollowTheSystemLanguage()
    {
        // The UI culture is changed after GameTest's en-US, and the stub's systemLanguage reads
        // it, so German is used with no saved language.
        CultureInfo.CurrentUICulture = new CultureInfo("de-DE");
        Launch();
        Assert.Equal("Personen", TextOf(Find("People")));

        Players(0, 0);
        Category(COUNTRY_SIZE);
        Open("QuestionQuiz");
        Assert.Matches("^Welche sind die 4 (kleinsten|größten) Länder\\?$", TextOf(Find("QuestionText")));
        // The button for the first wrong option is clicked, and afterwards every answer shows its
        // value in km².
        Play("click Answer" + (Quiz.answerOptions.FindIndex(o => !o.correct) + 1));
        Assert.All(Quiz.Answers, a => Assert.EndsWith(" km²", TextOf(a)));
        // With no saved choice, German brings km, and that choice is saved.
        Assert.Equal("km", PlayerPrefs.GetString("units"));
    }

    [Fact]
    public void GamepadFocusSnapsTheCategoriesAndTheClickSoundLives()
    {
        Engine.Joysticks = new[] { "Gamepad" };
        Launch();
        Assert.Equal("People", EventSystem.current.currentSelectedGameObject.name);
        Play("select Mars");
        // The overload with precision 1 compares both values rounded to one decimal place.
        Assert.Equal(1450, ((RectTransform)Find("Content").transform).anchoredPosition.y, 1);

        AudioSource click = Find("Canvas").GetComponent<StartScript>().ClickAudio;
        // After "gamepad off", clicking Settings leaves nothing selected. The click sound taken
        // from Start still exists and plays after the scene change, and its object is among
        // Engine.Roots.
        Play("gamepad off", "click Settings");
        Assert.Null(EventSystem.current.currentSelectedGameObject);
        Assert.True(click && click.isPlaying);
        Assert.Contains(click.gameObject, Engine.Roots);
    }
}
