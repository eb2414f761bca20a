/*
 * Runs one round of a ranking quiz. It loads the option pool for GameReferrer.CurrentQuestionType,
 * fills the answer buttons, randomly asks for either the lowest or the highest values, and marks
 * the correct options. Players take turns: each correct pick passes the turn on. The first wrong
 * pick ends the round and gives a star to every other player, while finding all correct answers
 * gives every player a star. At round end the remaining options are revealed and the continue
 * button gets focus. Start sets SelectOldest and the correct-answer count before InitList and
 * InitAnswers, since both read them.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Data : MonoBehaviour
{
    public List<ParticleSystem> ParticleSystems;
    public RectTransform Confetti;
    public List<GameObject> Answers;
    public Text QuestionText;
    public GameObject dialog;
    public Text ContinueText;
    public List<AnswerOption> answerOptions = new List<AnswerOption>();
    public AudioSource RightAudio;
    public AudioSource WrongAudio;
    public GameObject ContinueButton;
    public GameObject AnswersLayoutGroup;
    public CanvasGroup introImage;
    public Image categoryImage;
    public Text categoryText;
    private int lastWidth;
    private int lastHeight;

    /// <summary>
    /// Shuffled pool of candidate options for the current category; InitAnswers consumes it from
    /// the front.
    /// </summary>
    private List<GameData.DateOption> list = new List<GameData.DateOption>();
    /// <summary>
    /// How many options are correct; 4 by default, changed by player count in
    /// InitCorrectNumberOfAnswers.
    /// </summary>
    private int numberOfCorrectAnswers = 4;
    /// <summary>
    /// True asks for the lowest values (oldest, smallest, slowest, least populated); false asks for
    /// the highest.
    /// </summary>
    private bool SelectOldest;

    void Start()
    {
        Screen.orientation = ScreenOrientation.LandscapeLeft;

        GameReferrer.AddTestDataIfNeeded();
        GameReferrer.InitGamepad();

        SetPlayerAvatar();
        // Random.Range with int bounds excludes the maximum, so this picks 0 or 1 with equal
        // chance.
        SelectOldest = Random.Range(0, 2) == 1;

        InitCorrectNumberOfAnswers();
        InitList();
        InitAnswers();

        StartCoroutine(FadeIntro());

        for (int i = 0; i < Answers.Count; i++)
        {
            // Copies the loop index so each listener keeps its own button index instead of sharing
            // the final value of i.
            int captured = i;
            Answers[i].GetComponentInChildren<Button>().onClick.AddListener(delegate { ClickAnswer(captured); });
        }
    }

    /// <summary>
    /// Replaces the category, the direction and the pool with a fixed set of companies or movies.
    /// The local type value picks the set, and 2 selects the movies.
    /// </summary>
    private void InitScreenshotData()
    {
        // 1=company, 2=movie
        int type = 2;

        if (type == 1)
        {
            SelectOldest = false;
            GameReferrer.CurrentQuestionType = GameReferrer.Categories.DATE_COMPANIES;
            list.Clear();
            list.Add(new GameData.DateOption("Ford", 1903));
            list.Add(new GameData.DateOption("McDonald's", 1940));
            list.Add(new GameData.DateOption("Nokia", 1865));
            list.Add(new GameData.DateOption("Ferrari", 1939));
            list.Add(new GameData.DateOption("Walmart", 1962));
            list.Add(new GameData.DateOption("Microsoft", 1975));
            list.Add(new GameData.DateOption("Rolex", 1905));
            list.Add(new GameData.DateOption("Sony", 1946));
        }
        else if (type == 2)
        {
            SelectOldest = true;
            GameReferrer.CurrentQuestionType = GameReferrer.Categories.DATE_MOVIES;
            list.Clear();
            list.Add(new GameData.DateOption("Jurassic Park", 1993));
            list.Add(new GameData.DateOption("Requiem for a Dream", 2000));
            list.Add(new GameData.DateOption("The Green Mile", 1999));
            list.Add(new GameData.DateOption("Forrest Gump", 1994));
            list.Add(new GameData.DateOption("Zombieland", 2009));
            list.Add(new GameData.DateOption("The Shining", 1980));
            list.Add(new GameData.DateOption("The Truman Show", 1998));
            list.Add(new GameData.DateOption("Shrek", 2001));
        }
    }

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            ShowDialog();
        }

        AdjustLayout();

        // Set when the quit dialog is cancelled, so focus returns to an answer button for gamepad
        // users.
        if(GameReferrer.resetSelectables)
        {
            GameReferrer.resetSelectables = false;
            SelectNextButton();
        }
    }

    public void ShowDialog()
    {
        dialog.SetActive(true);
    }

    /// <summary>
    /// Runs each frame: landscape lays answers out in a horizontal row, portrait in a vertical
    /// column. Destroy is deferred to the end of the frame, so the old group is removed on one
    /// frame and the new group is added on a later frame through the else branch.
    /// </summary>
    private void AdjustLayout()
    {
        if (Screen.width > Screen.height)
        {
            if (AnswersLayoutGroup.GetComponent<VerticalLayoutGroup>())
            {
                Destroy(AnswersLayoutGroup.GetComponent<VerticalLayoutGroup>());
            }
            else if (!AnswersLayoutGroup.GetComponent<HorizontalLayoutGroup>())
            {
                HorizontalLayoutGroup group = AnswersLayoutGroup.AddComponent<HorizontalLayoutGroup>();
                group.spacing = 10;
                group.childForceExpandWidth = true;
                group.childForceExpandHeight = true;
            }
        }
        else
        {
            if (AnswersLayoutGroup.GetComponent<HorizontalLayoutGroup>())
            {
                Destroy(AnswersLayoutGroup.GetComponent<HorizontalLayoutGroup>());
            }
            else if (!AnswersLayoutGroup.GetComponent<VerticalLayoutGroup>())
            {
                VerticalLayoutGroup group = AnswersLayoutGroup.AddComponent<VerticalLayoutGroup>();
                group.spacing = 10;
                group.childForceExpandWidth = true;
                group.childForceExpandHeight = true;
            }
        }
    }

    /// <summary>
    /// Picks the pool, icon, label and question text for the current category. Each question key
    /// contains %1 and is passed the correct-answer count. SelectOldest chooses the lowest-value
    /// wording in every category. A category with no matching case leaves the pool as it was.
    /// </summary>
    private void InitList()
    {
        switch (GameReferrer.CurrentQuestionType)
        {
            case GameReferrer.Categories.DATE_PEOPLE:
                list = GameData.GetPeopleList();
                categoryImage.sprite = Resources.Load<Sprite>("icons8-conference");
                categoryText.text = Localizer.GetStringForKey("People", string.Empty);
                QuestionText.text = Localizer.GetStringForKey(SelectOldest ? "Which are the %1 oldest personalities?" : "Which are the %1 youngest personalities?", numberOfCorrectAnswers.ToString());
                break;
            case GameReferrer.Categories.DATE_COMPANIES:
                list = GameData.GetCompanyList();
                categoryImage.sprite = Resources.Load<Sprite>("icons8-presentation");
                categoryText.text = Localizer.GetStringForKey("Companies", string.Empty) ;
                QuestionText.text = Localizer.GetStringForKey(SelectOldest ? "Which are the %1 oldest companies?" : "Which are the %1 youngest companies?", numberOfCorrectAnswers.ToString());
                break;
            case GameReferrer.Categories.DATE_MOVIES:
                list = GameData.GetMovieList();
                categoryImage.sprite = Resources.Load<Sprite>("icons8-film_reel");
                categoryText.text = Localizer.GetStringForKey("Movies", string.Empty);
                QuestionText.text = Localizer.GetStringForKey(SelectOldest ? "Which are the %1 oldest movies?" : "Which are the %1 most recent movies?", numberOfCorrectAnswers.ToString());
                break;
            case GameReferrer.Categories.DATE_BOOKS:
                list = GameData.GetBookDateList();
                categoryImage.sprite = Resources.Load<Sprite>("icons8-book");
                categoryText.text = Localizer.GetStringForKey("Books", string.Empty);
                QuestionText.text = Localizer.GetStringForKey(SelectOldest ? "Which are the %1 oldest books?" : "Which are the %1 most recent books?", numberOfCorrectAnswers.ToString());
                break;
            case GameReferrer.Categories.DATE_INVENTION:
                list = GameData.GetInventionsList();
                categoryImage.sprite = Resources.Load<Sprite>("icons8-innovation");
                categoryText.text = Localizer.GetStringForKey("Inventions", string.Empty);
                QuestionText.text = Localizer.GetStringForKey(SelectOldest ? "Which are the %1 oldest inventions?" : "Which are the %1 newest inventions?", numberOfCorrectAnswers.ToString());
                break;
            case GameReferrer.Categories.COUNTRY_POPULATION:
                list = GameData.GetCountryPopulationList();
                categoryImage.sprite = Resources.Load<Sprite>("icons8-conference");
                categoryText.text = Localizer.GetStringForKey("Population", string.Empty);
                QuestionText.text = Localizer.GetStringForKey(SelectOldest ? "Which are the %1 countries with the least population?" : "Which are the %1 countries with the highest population?", numberOfCorrectAnswers.ToString());
                break;
            case GameReferrer.Categories.DATE_CARS:
                list = GameData.GetCarsList();
                categoryImage.sprite = Resources.Load<Sprite>("icons8-tesla_model_x");
                categoryText.text = Localizer.GetStringForKey("Cars", string.Empty);
                QuestionText.text = Localizer.GetStringForKey(SelectOldest ? "Which are the %1 oldest cars?" : "Which are the %1 newest cars?", numberOfCorrectAnswers.ToString());
                break;
            case GameReferrer.Categories.DATE_PLANES:
                list = GameData.GetPlanesList();
                categoryImage.sprite = Resources.Load<Sprite>("icons8-airplane_front_view");
                categoryText.text = Localizer.GetStringForKey("Planes", string.Empty);
                QuestionText.text = Localizer.GetStringForKey(SelectOldest ? "Which are the %1 oldest planes?" : "Which are the %1 newest planes?", numberOfCorrectAnswers.ToString());
                break;
            case GameReferrer.Categories.COUNTRY_SIZE:
                list = GameData.GetCountrySizeList();
                categoryImage.sprite = Resources.Load<Sprite>("icons8-ruler");
                categoryText.text = Localizer.GetStringForKey("Size", string.Empty);
                QuestionText.text = Localizer.GetStringForKey(SelectOldest ? "Which are the %1 smallest countries?" : "Which are the %1 largest countries?", numberOfCorrectAnswers.ToString() );
                break;
            case GameReferrer.Categories.SPEED_ANIMAL:
                list = GameData.GetAnimalsList();
                categoryImage.sprite = Resources.Load<Sprite>("icons8-falcon");
                categoryText.text = Localizer.GetStringForKey("Animals", string.Empty);
                QuestionText.text = Localizer.GetStringForKey(SelectOldest ? "Which are the %1 slowest animals?" : "Which are the %1 fastest animals?", numberOfCorrectAnswers.ToString());
                break;
            case GameReferrer.Categories.SPEED_CARS:
                list = GameData.GetCarsSpeedList();
                categoryImage.sprite = Resources.Load<Sprite>("icons8-tesla_model_x");
                categoryText.text = Localizer.GetStringForKey("Cars", string.Empty);
                QuestionText.text = Localizer.GetStringForKey(SelectOldest ? "Which are the %1 slowest cars?" : "Which are the %1 fastest cars?", numberOfCorrectAnswers.ToString());
                break;
        }

        // remove difficult options
        list = list.Where(d => d.difficult == false).ToList<GameData.DateOption>();

        // Shuffling here makes InitAnswers take a random set from the front of the pool.
        Utils.Shuffle(list);
    }

    /// <summary>
    /// Each option is handled once: state 0 means hidden and 1 means revealed, so clicking an
    /// already revealed button does nothing.
    /// </summary>
    private void ClickAnswer(int index)
    {
        AnswerOption option = answerOptions[index];

        if (option.state == 0)
        {
            option.state = 1;
            if (option.correct)
            {
                UnveilButton(Answers[index], option, Colors.Green);
                // The round is won when the revealed correct options reach numberOfCorrectAnswers.
                // AddStars(-1) then rewards every player, since no index equals -1.
                if (NumberOfAnswered() == numberOfCorrectAnswers)
                {
                    // winner
                    UnveilUnansweredButtons();
                    AddStars(-1);
                    ContinueButton.SetActive(true);
                    EventSystem.current.SetSelectedGameObject(ContinueButton);
                }
                else
                {
                    // Otherwise the turn moves to the next player, and the avatar and gamepad
                    // focus follow.
                    NextPlayer();
                }
                RightAudio.Play();
               
                // start confetti
                if (GameReferrer.IsGamepadConnected()){
                    Confetti.position = new Vector2(Answers[index].transform.position.x, Answers[index].transform.position.y);
                }else{
                    Confetti.anchoredPosition = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
                }

                foreach (ParticleSystem ps in ParticleSystems)
                {
                    ps.Play();
                }
            }
            else
            {
                // A wrong pick ends the round, and every player except the current one gets a
                // star.
                UnveilButton(Answers[index], option, Colors.Red);
                UnveilUnansweredButtons();
                AddStars(GameReferrer.CurrentPlayerIndex);
                ContinueButton.SetActive(true);
                EventSystem.current.SetSelectedGameObject(ContinueButton);
                WrongAudio.Play();
            }
        }
    }

    /// <summary>
    /// Loads the Score scene only once every option has state 1, which holds after the round has
    /// ended and UnveilUnansweredButtons has run.
    /// </summary>
    public void StartScoreScreen()
    {
        if (answerOptions.Count(i => i.state == 1) == answerOptions.Count)
        {
            SceneManager.LoadScene("Score");
        }
    }

    /// <summary>
    /// Counts options that are both revealed and correct; called right after a correct pick to test
    /// for the win.
    /// </summary>
    private int NumberOfAnswered()
    {
        return answerOptions.Count(i => i.state == 1 && i.correct);
    }

    /// <summary>
    /// Reveals every still hidden option in the light colors, green if correct and red if wrong,
    /// then starts the pulsing continue hint.
    /// </summary>
    private void UnveilUnansweredButtons()
    {
        for (int i = 0; i < answerOptions.Count; i++)
        {
            AnswerOption option = answerOptions[i];
            if (option.state == 0)
            {
                option.state = 1;
                if (option.correct)
                {
                    UnveilButton(Answers[i], option, Colors.GreenLight);
                }
                else
                {
                    UnveilButton(Answers[i], option, Colors.RedLight);
                }
            }
        }

        StartCoroutine(FadeText());
    }

    /// <summary>
    /// Gives one star to each player whose index differs from looserId and appends that index to
    /// GameReferrer.WinnnerIds. For example, with 3 players and looserId 1, players 0 and 2 gain a
    /// star; passing -1 rewards all of them.
    /// </summary>
    private void AddStars(int looserId)
    {
        for (int i = 0; i < GameReferrer.players.Count; i++)
        {
            Player p = GameReferrer.players[i];
            if (i != looserId)
            {
                p.stars = p.stars + 1;
                GameReferrer.WinnnerIds.Add(i);
            }
        }
    }

    /// <summary>
    /// Tints the button with the parsed hex color, shows the localized name with its formatted
    /// value, and makes the button non-interactable so it can't be picked again.
    /// </summary>
    private void UnveilButton(GameObject answerButton, AnswerOption answerOption, string color)
    {
        Color buttonColor;
        ColorUtility.TryParseHtmlString(color, out buttonColor);

        answerButton.GetComponentInChildren<Image>().color = buttonColor;
        answerButton.GetComponentInChildren<Text>().text = Localizer.GetStringForKey(answerOption.name, string.Empty)+" "+ answerOption.GetValue();        
        answerButton.GetComponent<Button>().interactable = false;
    }

    private void NextPlayer()
    {
        GameReferrer.NextPlayer();
        SetPlayerAvatar();
        SelectNextButton();
    }

    private void SelectNextButton()
    {
        // select the next first enabled button
        if (GameReferrer.IsGamepadConnected())
        {
            // Focus only matters for gamepad navigation; mouse and touch input leave the selection
            // untouched.
            for (int i = 0; i < Answers.Count; i++)
            {
                Button button = Answers[i].GetComponentInChildren<Button>();
                if (button.IsInteractable())
                {
                    EventSystem.current.SetSelectedGameObject(button.gameObject);
                    break;
                }
            }            
        }
    }

    private void SetPlayerAvatar()
    {
        // Finds the scene object named PlayerAvatarImage and shows the sprite of the player at
        // GameReferrer.CurrentPlayerIndex.
        GameObject.Find("PlayerAvatarImage").GetComponent<Image>().sprite = Resources.Load<Sprite>(GameReferrer.players[GameReferrer.CurrentPlayerIndex].resourceName);
    }

    /// <summary>
    /// Takes options from the front of the pool until each answer button has one. Any option whose
    /// value equals one already taken is skipped, so the thresholds below split the values cleanly.
    /// If the pool runs out, InitList refills and reshuffles it, and the selection starts over from
    /// an empty set.
    /// </summary>
    private void InitAnswers()
    {
        while (answerOptions.Count < Answers.Count)
        {
            if (list.Count == 0)
            {
                InitList();
                answerOptions.Clear();
            }

            double yearValue = list[0].year;
            if (answerOptions.Count(n => n.value == yearValue) == 0)
            {
                answerOptions.Add(new AnswerOption(list[0].name, yearValue));
            }

            list.RemoveAt(0);
        }

        // Sorting ascending and taking numberOfCorrectAnswers + 1 makes the last taken value the
        // first wrong one; every value strictly below it is correct. Example with years 1865,
        // 1903, 1905, 1939, 1940, 1946, 1962, 1975 and 4 correct: the five lowest end at 1940, so
        // 1865, 1903, 1905 and 1939 are correct.
        if (SelectOldest)
        {
            double maxYear = answerOptions.OrderBy(a => a.value).Take(numberOfCorrectAnswers + 1).Reverse().First().value;
            answerOptions.Where(a => a.value < maxYear).ToList().ForEach(a => a.correct = true);
        }
        else
        {
            // youngest: use age (-1) as sort value
            double maxYear = answerOptions.OrderBy(a => a.value * -1).Take(numberOfCorrectAnswers + 1).Reverse().First().value;
            // Sorting by the negated value orders from highest down, but the threshold keeps the
            // original value. With the same years, the five highest end at 1939, so 1940, 1946,
            // 1962 and 1975 are correct.
            answerOptions.Where(a => a.value > maxYear).ToList().ForEach(a => a.correct = true);
        }

        // Buttons show only the localized name until they are revealed.
        for (int i = 0; i < answerOptions.Count; i++)
        {
            Answers[i].GetComponentInChildren<Text>().text = Localizer.GetStringForKey(answerOptions[i].name, string.Empty);
        }
    }

    /// <summary>
    /// Uses 6 correct answers for 3 or 6 players and 5 for 5 players; any other player count keeps
    /// the default 4.
    /// </summary>
    private void InitCorrectNumberOfAnswers()
    {
        if (GameReferrer.players.Count == 3 || GameReferrer.players.Count == 6)
        {
            numberOfCorrectAnswers = 6;
        }

        if (GameReferrer.players.Count == 5)
        {
            numberOfCorrectAnswers = 5;
        }
    }

    /// <summary>
    /// Shows the intro image, waits 1 s, then lowers its alpha from 1 to 0 over about 1 s before
    /// hiding it.
    /// </summary>
    IEnumerator FadeIntro()
    {
        introImage.gameObject.SetActive(true);

        yield return new WaitForSeconds(1);
        {
            for (float i = 1; i >= 0; i -= Time.deltaTime)
            {
                introImage.alpha = i;
                yield return null;
            }
        }
        introImage.gameObject.SetActive(false);
    }

    /// <summary>
    /// Started when the round ends and repeats forever: wait 2 s, fade in over about 0.5 s, wait
    /// 1.5 s, fade out. Alpha is then set to exactly 1 or 0, because the frame-based steps rarely
    /// land on those values.
    /// </summary>
    IEnumerator FadeText()
    {
        ContinueText.gameObject.SetActive(true);
        ContinueText.color = new Color(1, 1, 1, 0);

        while (true)
        {
            yield return new WaitForSeconds(2f);
            {
                for (float i = 0; i <= 1; i += Time.deltaTime * 2)
                {
                    ContinueText.color = new Color(1, 1, 1, i);
                    yield return null;
                }
            }

            ContinueText.color = new Color(1, 1, 1, 1);

            yield return new WaitForSeconds(1.5f);
            {
                for (float i = 1; i >= 0; i -= Time.deltaTime * 2)
                {
                    ContinueText.color = new Color(1, 1, 1, i);
                    yield return null;
                }
            }

            ContinueText.color = new Color(1, 1, 1, 0);
        }
    }

    /// <summary>
    /// One answer choice: the localized name key, the numeric value it is ranked by, whether it is
    /// among the correct ones, and its state (0 while hidden, 1 once revealed).
    /// </summary>
    public class AnswerOption
    {
        public string name;
        public double value;
        public bool correct = false;
        public int state = 0;

        public AnswerOption(string name, double value)
        {
            this.name = name;
            this.value = value;
        }

        /// <summary>
        /// Formats the value for the current category. Areas and speeds are stored in km² and km/h
        /// and converted when Localizer.UseMiles is true, e.g. 100 km/h shows as 62 mph. Areas,
        /// speeds and populations get group separators and no decimals; other values, such as
        /// years, are shown as they are.
        /// </summary>
        public string GetValue()
        {
            if(GameReferrer.CurrentQuestionType == GameReferrer.Categories.COUNTRY_SIZE)
            {
                if (Localizer.UseMiles()) {
                    return (value*0.386102).ToString("n0")+" mi²";
                }else{
                    return value.ToString("n0")+" km²";
                }
            }else if(GameReferrer.CurrentQuestionType == GameReferrer.Categories.SPEED_ANIMAL || GameReferrer.CurrentQuestionType == GameReferrer.Categories.SPEED_CARS)
            {
                if (Localizer.UseMiles()) {
                    return (value*0.6213709712028503).ToString("n0")+" mph";
                }else{
                    return value.ToString("n0")+" kmh";
                }
            }else if(GameReferrer.CurrentQuestionType == GameReferrer.Categories.COUNTRY_POPULATION)
            {
                return value.ToString("n0");
            }
            return value+"";
        }
    }

    /// <summary>
    /// A participant's star count and avatar; resourceName is the Resources sprite path that
    /// SetPlayerAvatar loads.
    /// </summary>
    public class Player
    {
        public int stars;
        public string resourceName;
        public string pinResourceName;

        public Player(string resourceName, string pinResourceName)
        {
            this.resourceName = resourceName;
            this.pinResourceName = pinResourceName;
        }
    }
}
