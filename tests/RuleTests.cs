/*
 * Checks the game rules through public state and scenes: localization and unit choice, which
 * categories are selected, how many ranking answers count as correct, star awards for wrong picks
 * and for tied map distances, play-on after a tie, question-type wrap-around, and how the map
 * image fits the screen. Each test sets preferences or GameReferrer fields, opens a scene with the
 * GameTest helpers, then reads static fields or finds objects by name. The tests share PlayerPrefs
 * and GameReferrer statics, so each one sets what it relies on before opening a scene.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using static GameReferrer.Categories;

/// <summary>
/// The rules that the jobs rest on.
/// </summary>
public class RuleTests : GameTest
{
    [Fact]
    public void LocalizerLooksUpKeysFillsInAndPicksTheUnit()
    {
        PlayerPrefs.SetString("language", "English");
        // An unknown key comes back unchanged, and %1 is replaced by the extra argument.
        Assert.Equal("No such key", Localizer.GetStringForKey("No such key"));
        Assert.Equal("Where is Rome?", Localizer.GetStringForKey("Where is %1?", "Rome"));
        // Asking about units under English also stores "miles" under the units key, so later reads
        // see the choice.
        Assert.True(Localizer.UseMiles());
        Assert.Equal("miles", PlayerPrefs.GetString("units"));

        // Pointing the engine at a separate prefs file keeps the German settings out of the shared
        // file, and Reset makes the Localizer reload before the next lookup.
        Engine.PrefsPath = prefs + ".de";
        PlayerPrefs.SetString("language", "German");
        Localizer.Reset();
        // The place name is translated first and then substituted, so "Athen" must be its own key.
        Assert.Equal("Wo liegt Athen?", Localizer.GetStringForKey("Where is %1?", Localizer.GetStringForKey("Athen")));
        Assert.False(Localizer.UseMiles());
        Assert.Equal("km", PlayerPrefs.GetString("units"));
        File.Delete(prefs + ".de");

        string folder = Directory.CreateTempSubdirectory().FullName;
        // The blank line after the header must be tolerated. The Player row has no de cell, and
        // the test expects the key itself back rather than the en value "Gamer".
        File.WriteAllText(Path.Combine(folder, "translation.csv"), "context,key,en,de\n\nui,Player,Gamer\nui,Star,Star,Stern\n");
        Engine.ResourcesPath = folder;
        Localizer.Reset();
        Assert.Equal("Player", Localizer.GetStringForKey("Player"));
        Assert.Equal("Stern", Localizer.GetStringForKey("Star"));
        Directory.Delete(folder, true);
    }

    [Fact]
    public void SelectedCategoriesComeFromTheSaveOrTheLanguage()
    {
        Launch();
        StartScript start = Find("Canvas").GetComponent<StartScript>();
        // Saved categories are enum numbers separated by pipes, with a trailing pipe: 3 and 7 map
        // to DATE_BOOKS and COUNTRY_POPULATION.
        PlayerPrefs.SetString("SelectedCategories", "3|7|");
        Assert.Equal(new[] { DATE_BOOKS, COUNTRY_POPULATION }, start.GetSelectedCategories());

        // An empty save falls back to a default list: four common date categories plus extras that
        // depend on the language, such as MAP_AMERICA for English, MAP_EUROPE for German and
        // MAP_ASIA for Japanese.
        PlayerPrefs.SetString("SelectedCategories", "");
        GameReferrer.Categories[] common = { DATE_PEOPLE, DATE_MOVIES, DATE_COMPANIES, DATE_INVENTION };
        Assert.Equal(common.Concat(new[] { DATE_BOOKS, COUNTRY_POPULATION, COUNTRY_SIZE, SPEED_ANIMAL, MAP_AMERICA }), start.GetSelectedCategories());
        PlayerPrefs.SetString("language", "German");
        Assert.Equal(common.Concat(new[] { COUNTRY_POPULATION, COUNTRY_SIZE, SPEED_ANIMAL, MAP_EUROPE }), start.GetSelectedCategories());
        PlayerPrefs.SetString("language", "Japanese");
        Assert.Equal(common.Concat(new[] { COUNTRY_POPULATION, COUNTRY_SIZE, SPEED_ANIMAL, MAP_ASIA }), start.GetSelectedCategories());

        PlayerPrefs.SetString("SelectedCategories", "3|0|");
        Assert.Equal(new[] { DATE_PEOPLE }, start.GetSelectedCategories());
    }

    [Fact]
    public void EveryRankingCategoryGivesEightDistinctAnswersAndCorrectOnesByPlayerCount()
    {
        // Indexed by player count. Entries 0 and 1 are never read because counts start at 2. For
        // example, 3 players expect 6 correct answers out of 8.
        int[] correctByPlayers = { 0, 0, 4, 6, 4, 5, 6 };
        // The loop steps through the enum values, so it covers every category declared from
        // DATE_PEOPLE up to SPEED_CARS.
        for (GameReferrer.Categories category = DATE_PEOPLE; category <= SPEED_CARS; category++)
        {
            for (int count = 2; count <= 6; count++)
            {
                GameReferrer.players.Clear();
                Players(new int[count]);
                Category(category);
                Open("QuestionQuiz");
                List<Data.AnswerOption> options = Quiz.answerOptions;
                Assert.Equal(8, options.Select(o => o.value).Distinct().Count());
                Assert.Equal(correctByPlayers[count], options.Count(o => o.correct));
                // The correct ones are all at one end of the ranking.
                Assert.True(options.Where(o => o.correct).All(o => options.Where(w => !w.correct).All(w => w.value < o.value)) ||
                            options.Where(o => o.correct).All(o => options.Where(w => !w.correct).All(w => w.value > o.value)));
            }
        }
    }

    [Fact]
    public void AWrongPickRevealsAllAndGivesEveryOtherPlayerAStar()
    {
        Players(0, 0, 0);
        Category(DATE_MOVIES);
        Open("QuestionQuiz");
        // Answer buttons are numbered from 1, so the zero-based index gets one added.
        int wrong = Quiz.answerOptions.FindIndex(o => !o.correct);
        Play("click Answer" + (wrong + 1));

        // Player 0 picked wrong, so players 1 and 2 each get a star and are listed in WinnnerIds.
        Assert.Equal(new[] { 0, 1, 1 }, GameReferrer.players.Select(p => p.stars));
        Assert.Equal(new[] { 1, 2 }, GameReferrer.WinnnerIds);
        Color red;
        ColorUtility.TryParseHtmlString(Colors.Red, out red);
        Assert.Equal(red, Quiz.Answers[wrong].GetComponent<UnityEngine.UI.Image>().color);
        // State 1 on every option shows that all answers are revealed after the wrong pick.
        Assert.All(Quiz.answerOptions, o => Assert.Equal(1, o.state));
        Assert.NotNull(Find("Continue"));
    }

    [Fact]
    public void EqualDistancesEachGetAStarMeasuredInMiles()
    {
        Players(0, 0);
        Category(MAP_EUROPE);
        PlayerPrefs.SetString("units", "miles");
        Open("MapQuiz");
        // The tap lands 200 units from the destination, on the side toward x = 960, so both
        // players end up exactly the same distance away.
        float away = MapQuiz.Destination.rectTransform.position.x > 960 ? -200 : 200;
        TapFromSpot(away);
        Play("click NextPlayerButton");
        TapFromSpot(away);
        Play("click NextPlayerButton");

        Assert.Equal(new[] { 1, 1 }, GameReferrer.players.Select(p => p.stars));
        // The expected figure scales the 200-unit offset by the map scale and converts kilometres
        // to miles with 0.621371. At scale 1 this is 200 × 3.106 × 0.621371 ≈ 386. InRange allows
        // ±1 for rounding.
        int miles = (int)(200 * 3.106f * MapQuiz.map.GetScale() * 0.621371f);
        for (int i = 0; i < 2; i++)
        {
            GameObject row = MapQuiz.ResultRows.transform.GetChild(i).gameObject;
            Assert.Equal(2, row.GetComponentsInChildren<UnityEngine.UI.Image>().Length);
            Assert.InRange(int.Parse(TextOf(row).Replace("mi", "")), miles - 1, miles + 1);
        }
    }

    [Fact]
    public void ATieAtTheTargetPlaysOnForOneMore()
    {
        // Both players sit at the target of 5, so the score screen shows 6 as the new target,
        // shows no confetti, and a tap returns to QuestionQuiz.
        Players(5, 5);
        GameReferrer.StarsNeeded = 5;
        Category(DATE_PEOPLE);
        Open("Score");
        Assert.Equal("Score", TextOf(Find("Headline")));
        Assert.Equal("6", TextOf(Find("ScoreText")));
        Assert.Null(Find("Confetti"));
        Play("tap 10 10");
        Assert.Equal("QuestionQuiz", Engine.SceneName);
    }

    [Fact]
    public void NextQuestionTypeWrapsAround()
    {
        GameReferrer.QuestionTypes = new List<GameReferrer.Categories> { DATE_PEOPLE, DATE_MOVIES, MAP_ASIA };
        // From the last listed type, the next type wraps to the first. A current type that is not
        // in the list, such as MAP_MARS, also lands on the first.
        GameReferrer.CurrentQuestionType = MAP_ASIA;
        GameReferrer.NextQuestionType();
        Assert.Equal(DATE_PEOPLE, GameReferrer.CurrentQuestionType);
        GameReferrer.CurrentQuestionType = MAP_MARS;
        GameReferrer.NextQuestionType();
        Assert.Equal(DATE_PEOPLE, GameReferrer.CurrentQuestionType);
    }

    [Fact]
    public void TheMapFitsFlushLeftOrRightAndMarsStretches()
    {
        // The map's aspect ratio is 1911:1075. At 1080 high it is about 1920 wide, which leaves
        // 480 spare: Europe sits flush right, Asia flush left. At 2400 × 2000 the width binds
        // instead, so the map is about 1350 high with about 325 above and below. Mars stretches to
        // the full 2400.
        Engine.SetScreen(2400, 1080);
        Players(0, 0);
        Category(MAP_EUROPE);
        Open("MapQuiz");
        RectTransform map = (RectTransform)Find("MapImage").transform;
        Assert.Equal(480, map.offsetMin.x, 0);
        Assert.Equal(0, map.offsetMax.x, 0);
        Assert.Equal(1075f / 1911, map.rect.height / map.rect.width, 3);
        Play("size 2400 2000");
        Assert.Equal(0, map.offsetMin.x, 0);
        Assert.Equal((2000 - 2400 * 1075f / 1911) / 2, map.offsetMin.y, 0);

        Engine.SetScreen(2400, 1080);
        Category(MAP_ASIA);
        Open("MapQuiz");
        map = (RectTransform)Find("MapImage").transform;
        Assert.Equal(0, map.offsetMin.x, 0);
        Assert.Equal(-480, map.offsetMax.x, 0);

        Category(MAP_MARS);
        Open("MapQuiz");
        Assert.Equal(2400, ((RectTransform)Find("MapImage").transform).rect.width, 0);
    }
}
