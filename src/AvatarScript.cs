/*
 * Lets a player pick an avatar. On start, avatar buttons whose sprite is already used by a player
 * in GameReferrer.players are disabled. Clicking a button writes that button's sprite name into
 * the player at GameReferrer.CurrentUserEdit and into PlayerPrefs, then returns to the Lobby
 * scene. Escape returns to the Lobby without a change, and the title is repositioned whenever the
 * screen size changes.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class AvatarScript : MonoBehaviour
{
    public RectTransform TitleText;
    public GameObject Characters;
    public AudioSource ClickAudio;

    /// <summary>
    /// Last seen screen size. Both start at 0, so the first Update always applies a title position:
    /// -40 in landscape, -60 otherwise.
    /// </summary>
    private int lastWidth;
    private int lastHeight;

    void Start()
    {
        GameReferrer.InitGamepad();

        Image[] images = Characters.GetComponentsInChildren<Image>();
        foreach (Image image in images)
        {
            foreach (Data.Player player in GameReferrer.players)
            {
                // A button is disabled as soon as any player's resourceName matches its sprite
                // name.
                if (player.resourceName.Equals(image.sprite.name)) {
                   image.GetComponentInParent<Button>().interactable = false;
                }
            }
        }
    }

	void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Exit();
         }

        if (lastWidth != Screen.width || lastHeight != Screen.height)
        {
            lastWidth = Screen.width;
            lastHeight = Screen.height;

            if (Screen.width > Screen.height)
            {
                TitleText.anchoredPosition = new Vector2(0, -40);
            }
            else
            {
                TitleText.anchoredPosition = new Vector2(0, -60);
            }
        }
    }

    public void ClickButton(string res)
    {
        // The avatar comes from the sprite of the currently selected UI object, which is looked up
        // again by its name.
        GameObject avatarButton = GameObject.Find(EventSystem.current.currentSelectedGameObject.name);
        string resourceName = avatarButton.GetComponent<Image>().sprite.name;

        GameReferrer.players[GameReferrer.CurrentUserEdit].resourceName = resourceName;
        // The key embeds the player index, e.g. player_2_avatar when CurrentUserEdit is 2.
        PlayerPrefs.SetString("player_" + GameReferrer.CurrentUserEdit +"_avatar", resourceName);

        SceneManager.LoadScene("Lobby");
        ClickAudio.Play();
    }

    public void Exit()
    {
        SceneManager.LoadScene("Lobby");
        ClickAudio.Play();
    }
}
