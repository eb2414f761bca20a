/*
 * Lets players pick how many take part and how many stars are needed to win, then builds the
 * player list and opens the lobby. Start restores both choices from PlayerPrefs, wires each button
 * to ClickPlayer or ClickStar with its own index, and highlights the saved choice. The click
 * handlers swap every button's sprite, store the new value and persist it. StartLobbyScreen writes
 * the chosen counts into the shared GameReferrer state, relying on Start having cleared that
 * player list first. Update repositions the title when the screen's aspect flips.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class PlayerAndStarScript : MonoBehaviour {

    public GameObject RateDialog;
    public RectTransform TitleText;

    public List<GameObject> PlayerButtons;
    public List<GameObject> StartButtons;

    public AudioSource ClickAudio;

    /// <summary>
    /// Last seen screen size; both start at 0, so the first Update always applies the layout.
    /// </summary>
    private int lastWidth;
    private int lastHeight;

    /// <summary>
    /// Sprite names per button index, filled in Start; the '_c' variant is the one shown on the
    /// selected button.
    /// </summary>
    private List<string> ActivePlayerResourceNames = new List<string>();
    private List<string> InactivePlayerResourceNames = new List<string>();

    private List<string> ActiveStarResourceNames = new List<string>();
    private List<string> InactiveStarResourceNames = new List<string>();

    private int numberOfStars = 10;
    private int numberOfPlayers = 2;

    // Use this for initialization
    void Start() {
        GameReferrer.InitGamepad();
        GameReferrer.players.Clear();
        numberOfPlayers = PlayerPrefs.GetInt("numberOfPlayers", 2);
        numberOfStars = PlayerPrefs.GetInt("numberOfStars", 10);
        for (int i = 0; i < PlayerButtons.Count; i++) {
            var button = PlayerButtons[i].GetComponentInChildren<Button>();
            // Copy of the loop variable so each listener keeps its own index instead of all
            // sharing the final i.
            int captured = i;
            button.onClick.AddListener(() => ClickPlayer(captured));
            // Player button i stands for i + 2 players, so the first button means 2.
            ActivePlayerResourceNames.Add("icons8-" + (i + 2) + "_c");
            InactivePlayerResourceNames.Add("icons8-" + (i + 2));

            // Only the button matching the saved count gets the highlighted sprite here; the
            // others keep the sprites set in the scene.
            if (numberOfPlayers == i + 2) {
                PlayerButtons[i].GetComponent<Image>().sprite = Resources.Load<Sprite>("icons8-" + (i + 2) + "_c");
            }
        }
        for (int i = 0; i < StartButtons.Count; i++) {
            var button = StartButtons[i].GetComponentInChildren<Button>();
            int captured = i;
            button.onClick.AddListener(() => ClickStar(captured));
            // Star button i stands for (i + 1) * 5 stars: index 0 is 5, index 1 is 10, index 2 is
            // 15.
            ActiveStarResourceNames.Add("icons8-" + (i + 1) * 5 + "_c");
            InactiveStarResourceNames.Add("icons8-" + (i + 1) * 5);

            if (numberOfStars == (i + 1) * 5) {
                StartButtons[i].GetComponent<Image>().sprite = Resources.Load<Sprite>("icons8-" + (i + 1) * 5 + "_c");
            }
        }

        var count = PlayerPrefs.GetInt("openCounter", 0);
        // openCounter is raised each time the start screen loads, so the rate dialog appears only
        // on the visit where it equals exactly 5.
        if (count == 5) {
            RateDialog.SetActive(true);
        }
    }

    // Update is called once per frame
    void Update() {
        if (Input.GetKeyDown(KeyCode.Escape)) {
            Exit();
        }

        if (lastWidth != Screen.width || lastHeight != Screen.height) {
            lastWidth = Screen.width;
            lastHeight = Screen.height;

            if (Screen.width > Screen.height) {
                TitleText.anchoredPosition = new Vector2(0, -40);
            } else {
                TitleText.anchoredPosition = new Vector2(0, -60);
            }
        }
    }

    public void StartLobbyScreen() {
        var avatarNames = new List<string>();
        avatarNames.Add(PlayerPrefs.GetString("player_0_avatar", "icons8-einstein"));
        avatarNames.Add(PlayerPrefs.GetString("player_1_avatar", "icons8-old_woman_skin_type_1_2"));
        avatarNames.Add(PlayerPrefs.GetString("player_2_avatar", "icons8-santa 1"));
        avatarNames.Add(PlayerPrefs.GetString("player_3_avatar", "icons8-frankensteins_monster"));
        avatarNames.Add(PlayerPrefs.GetString("player_4_avatar", "icons8-moderator_male"));
        avatarNames.Add(PlayerPrefs.GetString("player_5_avatar", "icons8-spy"));

        var badgeNames = new List<string>();
        badgeNames.Add("icons8-pin");
        badgeNames.Add("icons8-pin_dark");
        badgeNames.Add("icons8-pin_green");
        badgeNames.Add("icons8-pin_grey");
        badgeNames.Add("icons8-pin_lila");
        badgeNames.Add("icons8-pin_yellow");

        GameReferrer.StarsNeeded = numberOfStars;

        // Indexes the six-entry avatar and badge lists, so numberOfPlayers has to stay at 6 or
        // below; player i gets avatar i and badge i.
        for (int i = 0; i < numberOfPlayers; i++) {
            GameReferrer.players.Add(new Data.Player(avatarNames[i], badgeNames[i]));
        }

        ClickAudio.Play();
        SceneManager.LoadScene("Lobby");
    }

    private void ClickStar(int index) {
        for (int i = 0; i < StartButtons.Count; i++) {
            // Resets every button to its plain sprite except the clicked one, so exactly one star
            // choice stays highlighted.
            string name = index == i ? ActiveStarResourceNames[i] : InactiveStarResourceNames[i];
            StartButtons[i].GetComponentInChildren<Image>().sprite = Resources.Load<Sprite>(name);
        }
        numberOfStars = (index + 1) * 5;
        ClickAudio.Play();
        PlayerPrefs.SetInt("numberOfStars", numberOfStars);

        //deselect active control for keyboard/mouse support
        if (!GameReferrer.IsGamepadConnected()) {
            EventSystem.current.SetSelectedGameObject(null);
        }
    }

    private void ClickPlayer(int index) {
        for (int i = 0; i < PlayerButtons.Count; i++) {
            string name = index == i ? ActivePlayerResourceNames[i] : InactivePlayerResourceNames[i];
            PlayerButtons[i].GetComponentInChildren<Image>().sprite = Resources.Load<Sprite>(name);
        }
        // Maps the clicked index back to a count the same way Start does: index 1 gives 3 players.
        numberOfPlayers = index + 2;
        ClickAudio.Play();
        PlayerPrefs.SetInt("numberOfPlayers", numberOfPlayers);

        //deselect active control for keyboard/mouse support
        if (!GameReferrer.IsGamepadConnected()) {
            EventSystem.current.SetSelectedGameObject(null);
        }
    }

    private void Exit() {
        SceneManager.LoadScene("Start");
        ClickAudio.Play();
    }

}
