/*
 * Runs the category selection screen that opens a match. Start counts visits to this screen in
 * PlayerPrefs, loads the saved category set, finds every CategoryItem in the scene and wires it to
 * toggle its category in selectedCategories. Each toggle updates the button sprite and enables
 * Continue only while something is selected. StartPlayerSelectScreen saves the set, hands it to
 * GameReferrer as the question types, shuffles them and picks the first before loading the player
 * screen. Update adjusts the scroll area and title for the orientation.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class StartScript : MonoBehaviour {

    public RectTransform Title;
    public GameObject ContinueButton;
    public AudioSource ClickAudio;
    public RectTransform scrollRect;

    private List<GameReferrer.Categories> selectedCategories;
    private CategoryItem[] categoryItems;
    public RectTransform contentPanel;
    private int lastWidth;
    private int lastHeight;

    private GameObject lastSelected;

    void Start () {
        GameReferrer.InitGamepad();
        GameReferrer.QuestionTypes.Clear();
        Screen.orientation = ScreenOrientation.AutoRotation;

        // Counts loads of this screen; the player screen shows the rate dialog when this reaches
        // 5.
        var count = PlayerPrefs.GetInt("openCounter", 0);
        count += 1;
        PlayerPrefs.SetInt("openCounter", count);

        selectedCategories = GetSelectedCategories();
        // FindObjectsOfType returns only active objects, so category items must be active when
        // Start runs; the book category is hidden afterwards.
        categoryItems = (CategoryItem[]) FindObjectsOfType(typeof(CategoryItem));

        foreach (var categoryItem in categoryItems) {
            SetButton(categoryItem);
            CategoryItem captured = categoryItem;
            categoryItem.gameObject.GetComponent<Button>().onClick.AddListener(() => TaskOnClick(captured));
            // The book category is hidden outside English, matching GetSelectedCategories, which
            // also drops it from the selection.
            if (categoryItem.category == GameReferrer.Categories.DATE_BOOKS) {
                if (Localizer.GetLanguage() != SystemLanguage.English) {
                    categoryItem.gameObject.SetActive(false);
                }
            }
        }

        SetContinueButtonState();
    }
	
	private void TaskOnClick(CategoryItem categoryItem){
        ClickAudio.Play();

        // Toggles membership; Add is only reached when the category is absent, so no duplicates
        // arise here.
        if (selectedCategories.Contains(categoryItem.category)) {
            selectedCategories.Remove(categoryItem.category);
        }
        else {
            selectedCategories.Add(categoryItem.category);
        }

        SetButton(categoryItem);
        SetContinueButtonState();

    }

    private void SetButton(CategoryItem categoryItem) {
        // Selected categories show the filled sprite, others the plain one.
        categoryItem.gameObject.GetComponent<Image>().sprite = Resources.Load<Sprite>(selectedCategories.Contains(categoryItem.category) ? "icons8-0_c_withoutborder" : "icons8-0_withoutborder");
    }

    // Update is called once per frame
    void Update () {
        if (Input.GetKeyDown(KeyCode.Escape)) {
            Application.Quit();
        }

        if (lastWidth != Screen.width || lastHeight != Screen.height) {
            lastWidth = Screen.width;
            lastHeight = Screen.height;

            if (Screen.width > Screen.height) {
                // Only the top inset differs, 80 in landscape and 120 in portrait, to clear the
                // larger title offset.
                scrollRect.offsetMin = new Vector2(scrollRect.offsetMin.x, 110);
                scrollRect.offsetMax = new Vector2(scrollRect.offsetMax.x, -80);
                Title.anchoredPosition = new Vector2(0, -40);
            } else {
                scrollRect.offsetMin = new Vector2(scrollRect.offsetMin.x, 110);
                scrollRect.offsetMax = new Vector2(scrollRect.offsetMax.x, -120);
                Title.anchoredPosition = new Vector2(0, -60);
            }
        }
    }

    public void SnapTo(RectTransform target) {
        // Forces a layout pass first so the positions read below reflect the current content.
        Canvas.ForceUpdateCanvases();

        // Sets the content offset to the difference between the content's and the target's
        // positions, both in the scroll area's local space, to bring the target into view.
        contentPanel.anchoredPosition = (Vector2) scrollRect.transform.InverseTransformPoint(contentPanel.position)
               - (Vector2) scrollRect.transform.InverseTransformPoint(target.position);
    }

    public void StartSettingsScene() {
        ClickAudio.Play();
        PlayerPrefs.Save();
        SceneManager.LoadScene("Settings");
    }

    public void StartPlayerSelectScreen() {
        SaveSelectedCategories();
        GameReferrer.QuestionTypes = selectedCategories;
        Utils.Shuffle(GameReferrer.QuestionTypes);
        // Taking index 0 needs at least one category, which SetContinueButtonState enforces by
        // disabling Continue while the list is empty.
        GameReferrer.CurrentQuestionType = GameReferrer.QuestionTypes[0];

        ClickAudio.Play();
        SceneManager.LoadScene("PlayerAndStar");
    }

    void SetContinueButtonState() {
        ContinueButton.GetComponent<Button>().interactable = selectedCategories.Count > 0;
        
        //deselect active control for keyboard/mouse support
        if (!GameReferrer.IsGamepadConnected()) {
            EventSystem.current.SetSelectedGameObject(null);
        }
    }

    public List<GameReferrer.Categories> GetSelectedCategories()
    {
        var selectedCategories = new List<GameReferrer.Categories>();
        var selected = PlayerPrefs.GetString("SelectedCategories");
        // Saved text is indexes joined with a trailing '|', e.g. "0|5|", which splits into "0",
        // "5" and an empty piece; Enum.Parse accepts the numbers and throws on the empty piece,
        // which the catch skips.
        var split = selected.Split('|');
        foreach (var option in split)
        {
            try
            {
                var questionType = (GameReferrer.Categories)Enum.Parse(typeof(GameReferrer.Categories), option);
                selectedCategories.Add(questionType);
            }
            catch (Exception)
            {
            }
        }

        // When nothing parsed, as on first run, a default set trimmed by language is used; in
        // English the Europe, Asia and Mars maps and the car category drop out, leaving nine.
        if (selectedCategories.Count == 0)
        {
            selectedCategories.Add(GameReferrer.Categories.DATE_PEOPLE);
            selectedCategories.Add(GameReferrer.Categories.DATE_MOVIES);
            selectedCategories.Add(GameReferrer.Categories.DATE_COMPANIES);
            selectedCategories.Add(GameReferrer.Categories.DATE_CARS);
            selectedCategories.Add(GameReferrer.Categories.DATE_INVENTION);
            selectedCategories.Add(GameReferrer.Categories.DATE_BOOKS);
            selectedCategories.Add(GameReferrer.Categories.COUNTRY_POPULATION);
            selectedCategories.Add(GameReferrer.Categories.COUNTRY_SIZE);
            selectedCategories.Add(GameReferrer.Categories.SPEED_ANIMAL);
            selectedCategories.Add(GameReferrer.Categories.MAP_EUROPE);
            selectedCategories.Add(GameReferrer.Categories.MAP_ASIA);
            selectedCategories.Add(GameReferrer.Categories.MAP_AMERICA);
            selectedCategories.Add(GameReferrer.Categories.MAP_MARS);

            if (Localizer.GetLanguage() == SystemLanguage.German || Localizer.GetLanguage() == SystemLanguage.French || Localizer.GetLanguage() == SystemLanguage.Dutch || Localizer.GetLanguage() == SystemLanguage.Italian || Localizer.GetLanguage() == SystemLanguage.Spanish)
            {
                selectedCategories.Remove(GameReferrer.Categories.MAP_AMERICA);
                selectedCategories.Remove(GameReferrer.Categories.MAP_ASIA);
                selectedCategories.Remove(GameReferrer.Categories.DATE_BOOKS);
            }
            else
                if (Localizer.GetLanguage() == SystemLanguage.Korean || Localizer.GetLanguage() == SystemLanguage.Chinese || Localizer.GetLanguage() == SystemLanguage.Japanese || Localizer.GetLanguage() == SystemLanguage.Thai || Localizer.GetLanguage() == SystemLanguage.Vietnamese || Localizer.GetLanguage() == SystemLanguage.Indonesian)
            {
                selectedCategories.Remove(GameReferrer.Categories.MAP_AMERICA);
                selectedCategories.Remove(GameReferrer.Categories.MAP_EUROPE);
                selectedCategories.Remove(GameReferrer.Categories.DATE_BOOKS);
            }
            else
            {
                selectedCategories.Remove(GameReferrer.Categories.MAP_EUROPE);
                selectedCategories.Remove(GameReferrer.Categories.MAP_ASIA);
            }
            selectedCategories.Remove(GameReferrer.Categories.MAP_MARS);
            selectedCategories.Remove(GameReferrer.Categories.DATE_CARS);
        }

        // Applies to saved selections too, so a stored book category is dropped whenever the
        // language is not English.
        if (Localizer.GetLanguage() != SystemLanguage.English) {
            selectedCategories.Remove(GameReferrer.Categories.DATE_BOOKS);
        }


        return selectedCategories;
    }

    public void SaveSelectedCategories()
    {
        var save = string.Empty;
        foreach (GameReferrer.Categories questionType in selectedCategories)
        {
            // Stores the numeric enum value, not the name; GetSelectedCategories parses either.
            save += (int)questionType + "|";
        }
        PlayerPrefs.SetString("SelectedCategories", save);
        PlayerPrefs.Save();
    }
}
