/*
 * Builds the lobby screen from the shared game state. On Start it makes sure players exist, then
 * creates one row per player under the grid with the avatar sprite and a localized "Player N"
 * label. Each row's button opens character editing for that player. Update watches for Escape to
 * go back and re-lays out the grid whenever the screen size changes: rows in landscape, columns in
 * portrait. Continue restarts the turn order and opens the quiz scene for the current category.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LobbyScript : MonoBehaviour
{
    public RectTransform TitleText;
    public GameObject PlayerRow;
    public AudioSource ClickAudio;
    public GridLayoutGroup GridLayoutGroup;
    /// <summary>
    /// Both start at 0, so the first Update always differs from the screen size and runs the
    /// layout.
    /// </summary>
    private int lastWidth;
    private int lastHeight;

    void Start()
    {
        GameReferrer.InitGamepad();
        GameReferrer.AddTestDataIfNeeded();

        for (int i = 0; i < GameReferrer.players.Count; i++)
        {
            var player = GameReferrer.players[i];
            var row = Instantiate(PlayerRow);
            row.transform.SetParent(GridLayoutGroup.transform, false);
            // GetComponentInChildren returns the first matching component in the row, so the
            // avatar Image and the label Text must come first in the prefab.
            row.GetComponentInChildren<Image>().sprite = Resources.Load<Sprite>(player.resourceName);
            row.GetComponentInChildren<Text>().text = Localizer.GetStringForKey("Player", string.Empty) + " " + (i + 1);
            var button = row.GetComponentInChildren<Button>();
            // Each lambda needs its own copy; capturing i directly would give every button the
            // loop's final value, players.Count.
            var closureI = i;
            button.onClick.AddListener(() => ClickPlayer(closureI));
        }

    }

    void Update()
    {
        if(Input.GetKeyDown(KeyCode.Escape))
        {
            Exit();
        }

        // The layout is recomputed only on a size change, such as a rotation, not every frame.
        if (lastWidth != Screen.width ||
            lastHeight != Screen.height)
        {
            lastWidth = Screen.width;
            lastHeight = Screen.height;

            if (Screen.width > Screen.height)
            {
                GridLayoutGroup.constraint = GridLayoutGroup.Constraint.FixedRowCount;
                SetGridlayout();

                TitleText.anchoredPosition = new Vector2(0.0f, -40.0f);
            }
            else
            {
                GridLayoutGroup.constraint = GridLayoutGroup.Constraint.FixedColumnCount;
                SetGridlayout();

                TitleText.anchoredPosition = new Vector2(0.0f, -60.0f);
            }
        }
    }

    private void SetGridlayout()
    {
        // The divisor for the grid's height: 1 for two or fewer players, otherwise 2 in landscape
        // and 3 in portrait. For example, a height of 500 with four players in landscape gives
        // 250, which is clamped to 200.
        float constaraint = 1;
        if (GameReferrer.players.Count > 2)
        {
            if (Screen.width > Screen.height)
            {
                constaraint = 2;
            }
            else
            {
                constaraint = 3;
            }
        }

        // Gives 1 row or column for exactly two players, otherwise 2; whether this counts rows or
        // columns is set by the constraint chosen in Update.
        GridLayoutGroup.constraintCount = GameReferrer.players.Count == 2 ? 1 : 2;
        float cellsize = ((RectTransform)GridLayoutGroup.transform).rect.height / constaraint;
        if (cellsize > 200)
        {
            cellsize = 200;
        }
        GridLayoutGroup.cellSize = new Vector2(cellsize, cellsize);
    }

    private void ClickPlayer(int index)
    {
        // Tells the Characters scene which player to edit.
        GameReferrer.CurrentUserEdit = index;
        SceneManager.LoadScene("Characters");
        ClickAudio.Play();
        if (!GameReferrer.IsGamepadConnected())
        {
            // Without a gamepad, the clicked button is deselected so it does not stay highlighted.
            UnityEngine.EventSystems.EventSystem.current.SetSelectedGameObject(null);
        }
    }

    public void ClickContinue()
    {
        // The quiz always begins with the first player's turn.
        GameReferrer.CurrentPlayerIndex = 0;
        GameReferrer.StartQuizScene();
        ClickAudio.Play();
    }

    private void Exit()
    {
        SceneManager.LoadScene("PlayerAndStar");
        ClickAudio.Play();
    }
}
