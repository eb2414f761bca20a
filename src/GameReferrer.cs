/*
 * Holds game-wide state in static fields, so the values outlive scene loads and every scene reads
 * and writes the same copy: the players, the stars needed, whose turn it is, the question
 * categories in play and the winner ids. NextPlayer and NextQuestionType step through their lists
 * in a cycle and wrap back to the start. StartQuizScene chooses the map scene or the question
 * scene from the current category. The gamepad helpers decide whether the UI should keep a
 * preselected element.
 */
using static Data;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

public class GameReferrer
{
    public enum Categories
    {
        DATE_PEOPLE,
        DATE_MOVIES,
        DATE_COMPANIES,
        DATE_BOOKS,
        DATE_INVENTION,
        DATE_CARS,
        DATE_PLANES,
        COUNTRY_POPULATION,
        COUNTRY_SIZE,
        SPEED_ANIMAL,
        SPEED_CARS,
        MAP_EUROPE,
        MAP_ASIA,
        MAP_AMERICA,
        MAP_MARS,
    }

    public const bool IS_PRO_VERSION = true;
    public static List<Player> players = new List<Player>();
    public static int StarsNeeded = 0;
    public static int CurrentPlayerIndex = 0;
    public static List<Categories> QuestionTypes = new List<Categories>();
    public static Categories CurrentQuestionType;
    public static List<int> WinnnerIds = new List<int>();
    public static int CurrentUserEdit;
    public static bool resetSelectables = false;

    public static void NextQuestionType()
    {
        // IndexOf gives -1 when the current category is not in the list, so the increment yields 0
        // and the first entry is used. With three entries and the current one at index 2, index
        // becomes 3, equals Count and wraps to 0. An empty list throws on the indexer.
        var index = QuestionTypes.IndexOf(CurrentQuestionType);
        index++;
        if (index == QuestionTypes.Count)
        {
            index = 0;
        }
        CurrentQuestionType = QuestionTypes[index];
    }

    public static void AddTestDataIfNeeded()
    {
        // Runs only when no players exist, so a scene opened directly gets two players, three
        // shuffled date categories and a goal of 5 stars without overwriting an earlier setup.
        if (players.Count == 0)
        {
            players.Add(new Player("icons8-einstein", "icons8-pin"));
            players.Add(new Player("icons8-old_woman_skin_type_1_2", "icons8-pin_yellow"));

            QuestionTypes.Add(Categories.DATE_PEOPLE);
            QuestionTypes.Add(Categories.DATE_MOVIES);
            QuestionTypes.Add(Categories.DATE_COMPANIES);
            Utils.Shuffle(QuestionTypes);
            // Shuffling before taking entry 0 varies the starting category.
            CurrentQuestionType = QuestionTypes[0];

            StarsNeeded = 5;

            players[0].stars = 5;
        }
    }

    public static void NextPlayer()
    {
        CurrentPlayerIndex++;
        // Using >= also resets an index left past the end if the player list shrank.
        if (CurrentPlayerIndex >= players.Count)
        {
            CurrentPlayerIndex = 0;
        }
    }

    public static void StartQuizScene()
    {
        // A fresh list per quiz keeps earlier winners from carrying over.
        WinnnerIds = new List<int>();
        // Only the four MAP_ categories load the map scene; every other category uses the question
        // scene.
        if (CurrentQuestionType == Categories.MAP_EUROPE ||
            CurrentQuestionType == Categories.MAP_AMERICA ||
            CurrentQuestionType == Categories.MAP_ASIA || 
            CurrentQuestionType == Categories.MAP_MARS)
        {
            SceneManager.LoadScene("MapQuiz");
        }
        else
        {
            SceneManager.LoadScene("QuestionQuiz");
        }
    }

     public static void InitGamepad()
    {
        if (!IsGamepadConnected())
        {
            // Without a gamepad, clearing the first selected object stops the EventSystem from
            // highlighting a control by itself.
            EventSystem.current.firstSelectedGameObject = null;
        }
    }

    public static bool IsGamepadConnected()
    {
        if (Application.isEditor)
        {
            return true;
        }

        // The model name is lowered first, so the "aft" match ignores case and counts as a gamepad
        // even when no joystick names are reported.
        if (SystemInfo.deviceModel.ToLower().Contains("aft"))
        {
            return true;
        }

        if (Input.GetJoystickNames().Length > 0)
        {
            return true;
        }

        return false;
    }
}
