/*
 * Builds each scene of the game in code. Register maps every scene name to a builder. Each builder
 * creates a stretched Canvas root and adds the scene's script, to the canvas except in MapQuiz,
 * where it goes on TopBar. It then creates the named objects, assigns them to the script's fields
 * or wires their buttons' click listeners. Common adds a click sound and an EventSystem whose
 * first selection the builder picks, and Dialog adds the hidden quit dialog. Add, Stretch, Anchor,
 * Label, Field, Picture and Button do the shared object and component work.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// The game's scenes, built in code: each makes the objects its scripts use or find by name, and
/// wires their fields and buttons as the scene in Unity's editor does.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        // The names given here are what LoadScene receives; Host.Start loads "Start", so renaming
        // a scene here means changing the name wherever that scene is loaded.
        Engine.AddScene("Start", Start);
        Engine.AddScene("Settings", Settings);
        Engine.AddScene("PlayerAndStar", PlayerAndStar);
        Engine.AddScene("Lobby", Lobby);
        Engine.AddScene("Characters", Characters);
        Engine.AddScene("QuestionQuiz", QuestionQuiz);
        Engine.AddScene("MapQuiz", MapQuiz);
        Engine.AddScene("Score", Score);
        Engine.AddScene("Congratulation", Congratulation);
    }

    static void Start()
    {
        GameObject canvas = Canvas();
        StartScript script = canvas.AddComponent<StartScript>();
        script.Title = Label("Title", canvas, "Categories").rectTransform;
        GameObject scroll = Add("ScrollView", canvas);
        script.scrollRect = Stretch(scroll);
        GameObject content = Add("Content", scroll);
        // Anchored at the top centre with its pivot on the top edge, so the items below sit at
        // negative y measured from the content's top.
        script.contentPanel = Anchor(content, 0.5f, 1);
        script.contentPanel.pivot = new Vector2(0.5f, 1);
        // Each label becomes an object named by title-casing the label and dropping its spaces, so
        // 'Car speed' is clicked as CarSpeed while its Label text keeps the key 'Car speed'.
        string[] labels = { "People", "Movies", "Companies", "Books", "Inventions", "Cars", "Planes", "Population", "Size", "Animals", "Car speed", "Europe", "Asia", "America", "Mars" };
        GameObject first = null;
        for (int i = 0; i < labels.Length; i++)
        {
            // Placed one under the other, as the content's layout group would place them.
            GameObject item = Button(CultureInfo.InvariantCulture.TextInfo.ToTitleCase(labels[i]).Replace(" ", ""), content, "icons8-0_withoutborder", labels[i], null);
            // The label's index is cast to GameReferrer.Categories, so this array must keep the
            // enum's order; inserting a label shifts the category of every later item.
            item.AddComponent<CategoryItem>().category = (GameReferrer.Categories)i;
            RectTransform rect = Anchor(item, 0.5f, 1);
            // Rows are 100 units apart, starting 50 below the content's top edge: People at -50,
            // Books at -350, and Mars, the fifteenth, at -1450.
            rect.anchoredPosition = new Vector2(0, -50 - 100 * i);
            // rect is declared inside the loop, so each lambda captures its own item, and
            // selecting an item snaps the list to that item.
            item.AddComponent<SelectTrigger>().onSelect = () => script.SnapTo(rect);
            first = first ?? item;
        }
        script.ContinueButton = Button("Continue", canvas, null, "Continue", script.StartPlayerSelectScreen);
        Button("Settings", canvas, null, "Settings", script.StartSettingsScene);
        script.ClickAudio = Common(first);
    }

    static void Settings()
    {
        GameObject canvas = Canvas();
        SettingsScript script = canvas.AddComponent<SettingsScript>();
        script.Title = Label("Title", canvas, "Settings").rectTransform;
        GameObject languages = Add("Languages", Add("LanguageBlock", canvas));
        script.Languages = languages.AddComponent<GridLayoutGroup>();
        string[,] flags = { { "English", "icons8-great_britain" }, { "German", "icons8-germany" }, { "French", "icons8-france" }, { "Spanish", "icons8-spain" }, { "Dutch", "icons8-netherlands" }, { "Italian", "icons8-italy" } };
        GameObject first = null;
        for (int i = 0; i < flags.GetLength(0); i++)
        {
            // Every flag button calls the same ClickButton and has no text label; its flag picture
            // is a child named Flag.
            GameObject flag = Button(flags[i, 0], languages, "icons8-0_long", null, script.ClickButton);
            Picture("Flag", flag, flags[i, 1]);
            first = first ?? flag;
        }
        GameObject units = Add("Units", canvas);
        script.unitMiles = Button("Miles", units, "icons8-0_long", "miles", script.SetMiles).GetComponent<Image>();
        script.unitKM = Button("Kilometers", units, "icons8-0_long", "km", script.SetKilometers).GetComponent<Image>();
        Button("Back", canvas, null, "Back", script.Exit);
        script.ClickAudio = Common(first);
    }

    static void PlayerAndStar()
    {
        GameObject canvas = Canvas();
        PlayerAndStarScript script = canvas.AddComponent<PlayerAndStarScript>();
        script.TitleText = Label("Title", canvas, "How many players?").rectTransform;
        GameObject players = Add("Players", canvas);
        // Enumerable.Range(2, 5) yields 2 to 6, giving Players2 to Players6 with sprites icons8-2
        // to icons8-6; no click action is attached here, nor to the Stars buttons.
        script.PlayerButtons = Enumerable.Range(2, 5).Select(n => Button("Players" + n, players, "icons8-" + n, null, null)).ToList();
        Label("StarsTitle", canvas, "Stars to win");
        GameObject stars = Add("Stars", canvas);
        script.StartButtons = new[] { 5, 10, 15, 20 }.Select(n => Button("Stars" + n, stars, "icons8-" + n, null, null)).ToList();
        GameObject next = Button("Continue", canvas, null, "Continue", script.StartLobbyScreen);

        // A separate root beside the Canvas, stretched over the screen. It is made inactive only
        // after its children are added, so they exist but stay hidden until it is activated.
        GameObject rate = Add("RateDialogCanvas", null);
        Stretch(rate);
        RateDialogScript rateScript = rate.AddComponent<RateDialogScript>();
        Label("Message", rate, "Do you like the game? Please rate it.");
        Button("DialogOkButton", rate, null, "Rate", null);
        Button("DialogCancelButton", rate, null, "Cancel", null);
        rate.SetActive(false);
        script.RateDialog = rate;
        // One click AudioSource serves both the scene script and the rate dialog, and Continue is
        // selected first.
        script.ClickAudio = rateScript.ClickAudio = Common(next);
    }

    static void Lobby()
    {
        GameObject canvas = Canvas();
        LobbyScript script = canvas.AddComponent<LobbyScript>();
        script.TitleText = Label("Title", canvas, "Players").rectTransform;
        GameObject grid = Add("Grid", canvas);
        // Stretch fills the canvas, then the offsets raise the bottom edge by 120 and lower the
        // top edge by 120, so the grid is 240 units shorter than the canvas.
        Stretch(grid).offsetMin = new Vector2(0, 120);
        ((RectTransform)grid.transform).offsetMax = new Vector2(0, -120);
        script.GridLayoutGroup = grid.AddComponent<GridLayoutGroup>();

        // PlayerRow is built as a root, not under the canvas, with an Image, a Button and a Name
        // text, and is passed to Engine.Prefab before the script receives it.
        GameObject row = Add("PlayerRow", null);
        row.AddComponent<Image>();
        row.AddComponent<Button>();
        Field("Name", row);
        Engine.Prefab(row);
        script.PlayerRow = row;

        GameObject next = Button("Continue", canvas, null, "Continue", script.ClickContinue);
        script.ClickAudio = Common(next);
    }

    static void Characters()
    {
        GameObject canvas = Canvas();
        AvatarScript script = canvas.AddComponent<AvatarScript>();
        script.TitleText = Label("Title", canvas, "Choose your character").rectTransform;
        script.Characters = Add("Characters", canvas);
        string[,] avatars = { { "Einstein", "icons8-einstein" }, { "OldWoman", "icons8-old_woman_skin_type_1_2" }, { "Santa", "icons8-santa 1" }, { "Frankenstein", "icons8-frankensteins_monster" }, { "Moderator", "icons8-moderator_male" }, { "Spy", "icons8-spy" } };
        GameObject first = null;
        for (int i = 0; i < avatars.GetLength(0); i++)
        {
            // Copied into a variable declared in the loop because the lambda would otherwise
            // capture i. i is 6 once the loop ends, and indexing avatars with it would throw.
            string sprite = avatars[i, 1];
            GameObject avatar = Button(avatars[i, 0], script.Characters, sprite, null, () => script.ClickButton(sprite));
            first = first ?? avatar;
        }
        Button("Back", canvas, null, "Back", script.Exit);
        script.ClickAudio = Common(first);
    }

    static void QuestionQuiz()
    {
        GameObject canvas = Canvas();
        Data script = canvas.AddComponent<Data>();
        GameObject bar = Add("TopBar", canvas);
        Picture("PlayerAvatarImage", bar, null);
        script.QuestionText = Field("QuestionText", bar);
        Button("PauseButton", bar, null, "Pause", script.ShowDialog);
        script.AnswersLayoutGroup = Add("Answers", canvas);
        script.Answers = new List<GameObject>();
        // Eight answer objects, Answer1 to Answer8, each with an Image, a Button and a Label text
        // but no listener; Answers[0] is Answer1.
        for (int i = 1; i <= 8; i++)
        {
            GameObject answer = Add("Answer" + i, script.AnswersLayoutGroup);
            answer.AddComponent<Image>();
            answer.AddComponent<Button>();
            Field("Label", answer);
            script.Answers.Add(answer);
        }
        script.ContinueButton = Button("Continue", canvas, null, "Continue", script.StartScoreScreen);
        // The Continue button's text is its Label child, found with GetComponentInChildren.
        script.ContinueText = script.ContinueButton.GetComponentInChildren<Text>();
        script.ContinueButton.SetActive(false);
        GameObject confetti = Add("Confetti", canvas);
        script.Confetti = (RectTransform)confetti.transform;
        script.ParticleSystems = new List<ParticleSystem> { confetti.AddComponent<ParticleSystem>() };
        GameObject intro = Add("Intro", canvas);
        script.introImage = intro.AddComponent<CanvasGroup>();
        script.categoryImage = Picture("CategoryImage", intro, null);
        script.categoryText = Field("CategoryText", intro);
        intro.SetActive(false);
        script.RightAudio = Add("RightAudio", null).AddComponent<AudioSource>();
        script.WrongAudio = Add("WrongAudio", null).AddComponent<AudioSource>();
        // The first answer is selected at start, and the same click sound is handed to the quit
        // dialog.
        script.dialog = Dialog(Common(script.Answers[0]));
    }

    static void MapQuiz()
    {
        GameObject canvas = Canvas();
        GameObject mapImage = Add("MapImage", canvas);
        Stretch(mapImage);
        Image map = mapImage.AddComponent<Image>();
        MapScript mapScript = mapImage.AddComponent<MapScript>();
        // Written as float division so the ratio is not truncated: 1911 / 1075 in integers would
        // give 1.
        mapImage.AddComponent<GravityContentScript>().aspectRatio = 1911f / 1075f;
        // Destination and Pin are placed from their parent's lower-left corner.
        GameObject destination = Add("Destination", mapImage);
        Anchor(destination, 0, 0);
        // Destination starts inactive; Pin is a child of the canvas rather than of the map.
        destination.SetActive(false);
        GameObject pin = Add("Pin", canvas);
        Anchor(pin, 0, 0);
        pin.AddComponent<PinScript>();

        GameObject bar = Add("TopBar", canvas);
        MapQuizScript script = bar.AddComponent<MapQuizScript>();
        script.Avatar = Picture("Avatar", bar, null);
        script.Question = Field("Question", bar);
        Button("PauseButton", bar, null, "Pause", script.ShowDialog);
        script.NextPlayerButton = Button("NextPlayerButton", canvas, null, "Next", script.NextPlayer);
        script.NextPlayerButton.SetActive(false);
        script.ResultRows = Add("ResultRows", canvas);
        script.ContinueButton = Button("Continue", canvas, null, "Continue", script.StartScoreScreen);
        script.ContinueText = script.ContinueButton.GetComponentInChildren<Text>();
        script.ContinueButton.SetActive(false);

        // The result row is a root with an avatar picture, a filled-star picture and a Distance
        // text, passed to Engine.Prefab before the script receives it.
        GameObject row = Add("PlayerRow", null);
        Picture("Avatar", row, null);
        Picture("Star", row, "icons8-filled_star");
        Field("Distance", row);
        Engine.Prefab(row);
        script.PlayerRow = row;

        // Map and map are two different fields, holding the Image and the MapScript respectively.
        script.Map = map;
        script.Destination = destination.AddComponent<Image>();
        script.Pin = pin.AddComponent<Image>();
        script.map = mapScript;
        mapScript.Pin = pin;
        mapScript.NextPlayerButton = script.NextPlayerButton;
        // No object is selected first in this scene, and the dialog shares the scene's click
        // sound.
        script.ClickAudio = Common(null);
        script.Dialog = Dialog(script.ClickAudio);
    }

    static void Score()
    {
        GameObject canvas = Canvas();
        ScoreScript script = canvas.AddComponent<ScoreScript>();
        script.Headline = Label("Headline", canvas, "Score");
        // The trophy picture's object is kept, and the target label and the score text become its
        // children.
        script.Trophy = Picture("Trophy", canvas, null).gameObject;
        Label("TargetLabel", script.Trophy, "Stars to win");
        script.ScoreText = Field("ScoreText", script.Trophy);
        script.Rows = Add("Rows", canvas);
        Stretch(script.Rows);
        script.GridLayoutGroup = script.Rows.AddComponent<GridLayoutGroup>();
        script.ContinueText = Label("ContinueText", canvas, "Tap to continue");
        script.Confetti = Add("Confetti", canvas);
        script.Confetti.AddComponent<ParticleSystem>();
        script.Confetti.SetActive(false);
        Button("PauseButton", canvas, null, "Pause", script.ShowDialog);
        script.WinnerSound = Add("WinnerSound", null).AddComponent<AudioSource>();

        // Image 0 is the avatar and image 1 the star; text 0 the stars and text 1 the star's "+1".
        GameObject row = Add("Score", null);
        Picture("Avatar", row, null);
        Field("Stars", row);
        Picture("Star", row, null);
        // Set directly instead of through Label, so '+1' gets no TranslationHelper.
        Field("Plus", row).text = "+1";
        Engine.Prefab(row);
        script.Score = row;
        script.dialog = Dialog(Common(null));
    }

    static void Congratulation()
    {
        GameObject canvas = Canvas();
        CongratulationScript script = canvas.AddComponent<CongratulationScript>();
        Label("Headline", canvas, "Congratulation");
        script.WinnerImage = Picture("WinnerImage", canvas, null);
        script.ContinueText = Label("ContinueText", canvas, "Tap anywhere to finish");
        script.Dialog = Dialog(Common(null));
    }

    /// <summary>
    /// The quit dialog of the quiz, score and congratulation scenes, hidden until it is asked for.
    /// </summary>
    static GameObject Dialog(AudioSource click)
    {
        // Each call makes a new stretched root with its own DialgScript, message and buttons; OK
        // and Cancel get no listener here.
        GameObject dialog = Add("DialogCanvas", null);
        Stretch(dialog);
        dialog.AddComponent<DialgScript>().ClickAudio = click;
        Label("Message", dialog, "Do you want to quit?");
        Button("DialogOkButton", dialog, null, "OK", null);
        Button("DialogCancelButton", dialog, null, "Cancel", null);
        // Deactivated after all its children exist, so the host's FindObjectsOfType cannot reach
        // its buttons until it is shown.
        dialog.SetActive(false);
        return dialog;
    }

    /// <summary>
    /// What every scene has: the click sound, which its ClickScript keeps, and the event system.
    /// </summary>
    static AudioSource Common(GameObject firstSelected)
    {
        // Each call adds two roots: ClickAudio, with a ClickScript and an AudioSource, and an
        // EventSystem. Passing null leaves nothing selected at start.
        GameObject click = Add("ClickAudio", null);
        click.AddComponent<ClickScript>();
        AudioSource audio = click.AddComponent<AudioSource>();
        Add("EventSystem", null).AddComponent<EventSystem>().firstSelectedGameObject = firstSelected;
        return audio;
    }

    static GameObject Canvas()
    {
        GameObject canvas = Add("Canvas", null);
        Stretch(canvas);
        return canvas;
    }

    static GameObject Add(string name, GameObject parent)
    {
        // Passing false to SetParent keeps the new object's local values, so its anchors and
        // offsets are read relative to the parent.
        GameObject go = new GameObject(name);
        if (parent != null)
        {
            go.transform.SetParent(parent.transform, false);
        }
        return go;
    }

    static RectTransform Stretch(GameObject go)
    {
        RectTransform rect = (RectTransform)go.transform;
        // Anchors at both corners of the parent plus a zero sizeDelta make the rect exactly the
        // parent's size.
        rect.anchorMin = new Vector2(0, 0);
        rect.anchorMax = new Vector2(1, 1);
        rect.sizeDelta = new Vector2(0, 0);
        return rect;
    }

    static RectTransform Anchor(GameObject go, float x, float y)
    {
        RectTransform rect = (RectTransform)go.transform;
        // Both anchors sit on one point of the parent, given as fractions: (0.5, 1) is the top
        // centre and (0, 0) the lower-left corner.
        rect.anchorMin = rect.anchorMax = new Vector2(x, y);
        return rect;
    }

    /// <summary>
    /// A text the scene authors: its key is translated by its TranslationHelper.
    /// </summary>
    static Text Label(string name, GameObject parent, string key)
    {
        Text text = Field(name, parent);
        text.text = key;
        // The key is set before TranslationHelper is added, so the text already holds the key when
        // the helper is attached.
        text.gameObject.AddComponent<TranslationHelper>();
        return text;
    }

    /// <summary>
    /// A text that a script fills.
    /// </summary>
    static Text Field(string name, GameObject parent)
    {
        return Add(name, parent).AddComponent<Text>();
    }

    static Image Picture(string name, GameObject parent, string sprite)
    {
        Image image = Add(name, parent).AddComponent<Image>();
        if (sprite != null)
        {
            // Resources.Load returns null when no resource has that name, and the host then prints
            // no sprite for the object.
            image.sprite = Resources.Load<Sprite>(sprite);
        }
        return image;
    }

    static GameObject Button(string name, GameObject parent, string sprite, string label, UnityAction click)
    {
        // With a sprite, the button object carries it as an Image. Without one it has no Image and
        // is printed only because of its Button.
        GameObject go = sprite != null ? Picture(name, parent, sprite).gameObject : Add(name, parent);
        Button button = go.AddComponent<Button>();
        if (label != null)
        {
            // The text child is always named Label, so host commands reach a button by the
            // button's own name.
            Label("Label", go, label);
        }
        if (click != null)
        {
            button.onClick.AddListener(click);
        }
        return go;
    }

    /// <summary>
    /// Calls its action when the object is selected, as an event trigger in the scene does.
    /// </summary>
    class SelectTrigger : MonoBehaviour, ISelectHandler
    {
        /// <summary>
        /// Set for each category item in the Start scene, to snap the list to that item.
        /// </summary>
        public UnityAction onSelect;

        public void OnSelect(BaseEventData eventData)
        {
            // Runs on every selection, including one made by the host's select command.
            onSelect();
        }
    }
}
