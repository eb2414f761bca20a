/*
 * Runs the settings screen where the language and distance unit are chosen. Start reads the
 * current language, fills the map from each supported language to its flag sprite name, and
 * highlights the current choices. ClickButton and the unit setters persist a new choice to
 * PlayerPrefs and refresh the highlights. Changing language also resets the localizer and
 * retranslates every TranslationHelper under the canvas, so the screen updates without reloading.
 * Update swaps between a one- and two-column layout by orientation.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class SettingsScript : MonoBehaviour {

    public RectTransform Title;

    public AudioSource ClickAudio;

    public GridLayoutGroup Languages;

    private SystemLanguage language;
    public Image unitMiles;
    public Image unitKM;

    /// <summary>
    /// Links each selectable language to its flag sprite name; ClickButton inverts it by searching
    /// the values.
    /// </summary>
    private readonly Dictionary<SystemLanguage, string> LanguageMap = new Dictionary<SystemLanguage, string>();

    private int lastWidth;
    private int lastHeight;

    // Use this for initialization
    void Start () {
        GameReferrer.InitGamepad();
        language = Localizer.GetLanguage();
        LanguageMap[SystemLanguage.English] = "icons8-great_britain";
        LanguageMap[SystemLanguage.German] = "icons8-germany";
        LanguageMap[SystemLanguage.Spanish] = "icons8-spain";
        LanguageMap[SystemLanguage.Dutch] = "icons8-netherlands";
        LanguageMap[SystemLanguage.French] = "icons8-france";
        LanguageMap[SystemLanguage.Italian] = "icons8-italy";

        UpdateGrid();
        UpdateUnits();
    }

    // Update is called once per frame
    void Update ()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Exit();
        }

        if (lastWidth != Screen.width || lastHeight != Screen.height) {
            lastWidth = Screen.width;
            lastHeight = Screen.height;

            // Landscape puts the languages under a constraint count of 1 and moves both groups
            // apart; portrait uses 2 and recentres them.
            if (Screen.width > Screen.height) {
                Languages.constraintCount = 1;
                Languages.transform.parent.localPosition = new Vector3(0, -80, 0);
                unitMiles.transform.parent.localPosition = new Vector3(0, 40, 0);
                Title.anchoredPosition = new Vector2(0, -40);
            } else {
                Languages.constraintCount = 2;
                Languages.transform.parent.localPosition = new Vector3(0, 0, 0);
                unitMiles.transform.parent.localPosition = new Vector3(0, 0, 0);
                Title.anchoredPosition = new Vector2(0, -60);
            }
        }
    }

    void UpdateGrid()
    {
        var images = Languages.GetComponentsInChildren<Image>();
        foreach (var image in images)
        {
            // GetComponentsInChildren lists parents before their children, so an old highlighted
            // background is reset to plain before its own flag is checked, and the chosen
            // language's background is set to highlighted again when its flag is reached.
            if (LanguageMap[language].Equals(image.sprite.name))
            {
                image.transform.parent.GetComponent<Image>().sprite = Resources.Load<Sprite>("icons8-0_long_c");
            }
            else if (image.sprite.name.Equals("icons8-0_long_c"))
            {
                image.sprite = Resources.Load<Sprite>("icons8-0_long");
            }
        }
    }

    void UpdateUnits() {
        if (Localizer.UseMiles()) {
            unitMiles.sprite = Resources.Load<Sprite>("icons8-0_long_c");
            unitKM.sprite = Resources.Load<Sprite>("icons8-0_long");
        } else {
            unitMiles.sprite = Resources.Load<Sprite>("icons8-0_long");
            unitKM.sprite = Resources.Load<Sprite>("icons8-0_long_c");
        }
    }

    public void ClickButton() {
        // Finds the pressed button through the event system's current selection, then reads the
        // flag sprite on its first child to find the language.
        GameObject go = GameObject.Find(EventSystem.current.currentSelectedGameObject.name);
        string imageName = go.transform.GetChild(0).GetComponent<Image>().sprite.name;
        foreach (KeyValuePair<SystemLanguage, string> languageName in LanguageMap) {
            if (languageName.Value.Equals(imageName)) {
                language = languageName.Key;
            }
        }
        PlayerPrefs.SetString("language", language.ToString());
        ClickAudio.Play();
        UpdateGrid();

        // Reset runs after the new language is stored and before the labels are retranslated.
        Localizer.Reset();
        var tHelpers = GameObject.Find("Canvas").GetComponentsInChildren<TranslationHelper>();
        foreach (TranslationHelper tHelper in tHelpers) {
            tHelper.Translate();
        }
    }

    public void Exit() {
        SceneManager.LoadScene("Start");
        ClickAudio.Play();
    }

    public void SetKilometers() {
        PlayerPrefs.SetString("units", "km");
        UpdateUnits();
        ClickAudio.Play();
    }

    public void SetMiles() {
        PlayerPrefs.SetString("units", "miles");
        UpdateUnits();
        ClickAudio.Play();
    }
}
