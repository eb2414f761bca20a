/*
 * Shows the standings after a round and decides whether the match is over. Start ranks players by
 * stars and fills one row prefab per player. It then either starts the winner celebration or shows
 * the star total still needed, and a looping coroutine pulses the continue hint. Any key or click
 * moves on through StartNext, to the Congratulation scene when the game is over and otherwise to
 * the next quiz, unless the exit dialog is open. Update resizes the grid when the screen size
 * changes.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Linq;

public class ScoreScript : MonoBehaviour {

    public GameObject dialog;
    public GameObject Score;
    public GameObject Rows;
    public Text ContinueText;
    public Text ScoreText;
    public Text Headline;
    public GameObject Trophy;
    public GameObject Confetti;
    public AudioSource WinnerSound;

    public GridLayoutGroup GridLayoutGroup;

    private bool gameOver = false;
    private int lastWidth;
    private int lastHeight;

    // Use this for initialization
    void Start () {
        GameReferrer.InitGamepad();
        GameReferrer.AddTestDataIfNeeded();
        Screen.orientation = ScreenOrientation.AutoRotation;
        int maxStars = GameReferrer.players.Max(i => i.stars);

        // The game ends only with a single leader at or above the target: with 10 needed, stars
        // 10, 10, 7 tie and play continues, while 10, 8 ends it.
        gameOver = maxStars >= GameReferrer.StarsNeeded && GameReferrer.players.Count(i => i.stars == maxStars) == 1;

        var playerRows = GameReferrer.players.OrderByDescending(p => p.stars);
        foreach (var player in playerRows) {
            GameObject score = Instantiate(Score);
            score.transform.SetParent(Rows.transform, false);
            score.GetComponentsInChildren<Image>()[0].sprite = Resources.Load<Sprite>(player.resourceName);

            if (gameOver && player.stars == maxStars) {
                score.GetComponentsInChildren<Image>()[0].transform.localScale = new Vector3(1.4f, 1.4f, 1.4f);
            }

            // WinnnerIds is matched against positions in the unsorted players list, so the row is
            // looked up by IndexOf rather than by its sorted position.
            if (GameReferrer.WinnnerIds.Contains(GameReferrer.players.IndexOf(player))) {
                score.GetComponentsInChildren<Image>()[1].sprite = Resources.Load<Sprite>("icons8-filled_star");
            }
            else {
                score.GetComponentsInChildren<Text>()[1].text = string.Empty;
            }
            score.GetComponentsInChildren<Text>()[0].text = player.stars + "";

        }

        if (gameOver) {
            Headline.text = Localizer.GetStringForKey("Congratulation");
            ContinueText.text = Localizer.GetStringForKey("Tap anywhere to finish");
            Trophy.SetActive(false);
            Confetti.SetActive(true);
            WinnerSound.Play();
        }
        else {
            // After a tie at or past the target, the goal becomes one star above the leaders: a
            // tie at 10 shows 11.
            int nextStar = maxStars >= GameReferrer.StarsNeeded ? maxStars + 1 : GameReferrer.StarsNeeded;
            ScoreText.text = nextStar + "";
        }

        StartCoroutine(FadeText());
    }

    // Update is called once per frame
    void Update () {
        if (Input.GetKeyDown(KeyCode.Escape)) {
            ShowDialog();
        }
        else if (Input.anyKey) {
            StartNext();
        }

        if (lastWidth != Screen.width || lastHeight != Screen.height) {
            lastWidth = Screen.width;
            lastHeight = Screen.height;

            if (Screen.width > Screen.height) {
                // Landscape uses a constraint count of 2 above three players, and cells a third of
                // the grid's height, capped at 100.
                GridLayoutGroup.constraintCount = GameReferrer.players.Count > 3 ? 2 : 1;
                float size = GridLayoutGroup.transform.GetComponent<RectTransform>().rect.height / 3;
                if (size > 100) size = 100;
                GridLayoutGroup.cellSize = new Vector2(350, size);
                Headline.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -40);
            } else {
                GridLayoutGroup.constraintCount = 1;
                // Portrait divides the grid height among all players: a grid 240 high with 4
                // players gives cells 60 tall.
                float size = GridLayoutGroup.transform.GetComponent<RectTransform>().rect.height / GameReferrer.players.Count;
                if (size > 100) size = 100;
                GridLayoutGroup.cellSize = new Vector2(350, size);
                Headline.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -60);
            }
        }
    }

    public void ShowDialog() {
        dialog.SetActive(true);
    }

    public void StartNext()
    {
        // Ignores input while the exit dialog is open; without this, the Escape press that opened
        // it would also continue once anyKey sees the key still held on a later frame.
        if (dialog.activeSelf) {
            return;
        }
        if (gameOver) {
            SceneManager.LoadScene("Congratulation");
        }
        else
        {
            NextGame();
        }
    }

    public void NextGame()  {
        GameReferrer.NextPlayer();
        GameReferrer.NextQuestionType();
        GameReferrer.StartQuizScene();
    }

    IEnumerator FadeText() {
        ContinueText.gameObject.SetActive(true);
        ContinueText.color = new Color(1, 1, 1, 0);
        while (true) {
            yield return new WaitForSeconds(2);
            // Alpha rises by twice the frame time each frame, so each fade takes about half a
            // second; the cycle is 2 s hidden, fade in, 1.5 s shown, fade out.
            for (float i = 0; i <= 1; i += Time.deltaTime * 2) {
                ContinueText.color = new Color(0, 0, 0, i);
                yield return null;
            }
            ContinueText.color = new Color(0, 0, 0, 1);
            yield return new WaitForSeconds(1.5f);
            for (float i = 1; i >= 0; i -= Time.deltaTime * 2) {
                ContinueText.color = new Color(0, 0, 0, i);
                yield return null;
            }
            ContinueText.color = new Color(0, 0, 0, 0);
        }
    }
}
