/*
 * Shows the avatar of the player with the most stars and pulses a continue hint. After a short
 * delay, any click or touch returns to the Start scene unless the dialog is open. Escape opens
 * that dialog instead.
 */
using System.Collections;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class CongratulationScript : MonoBehaviour
{
    public Image WinnerImage;
    public GameObject Dialog;
    public Text ContinueText;

    /// <summary>
    /// Seconds left before a click or touch may leave the scene; Update counts it down every frame.
    /// </summary>
    private float gameFinished = 0.6f;

    private void Start()
    {
        GameReferrer.InitGamepad();

        // If several players tie on stars, the first of them in the list is shown, because
        // OrderByDescending keeps the original order of equal elements.
        WinnerImage.sprite = Resources.Load<Sprite>(GameReferrer.players.OrderByDescending(i => i.stars).First().resourceName);

        StartCoroutine(FadeText());
    }

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Dialog.SetActive(true);
        }

        if ((Input.GetMouseButtonDown(0) || Input.touchCount > 0))
        {
            if (gameFinished <= 0 && !Dialog.activeSelf) ShowScoresScene();
        }

        gameFinished -= Time.deltaTime;
   }

    public void ShowScoresScene()
    {
        SceneManager.LoadScene("Start");
    }

    IEnumerator FadeText()
    {
        ContinueText.gameObject.SetActive(true);
        ContinueText.color = new Color(1, 1, 1, 0);

       
        while (true)
        {
            // Each cycle waits 2 s, fades the text in over about 0.5 s, waits 1.5 s and fades it
            // out again, forever.
            yield return new WaitForSeconds(2f);
            {
                for (float i = 0; i <= 1; i += Time.deltaTime * 2)
                {
                    ContinueText.color = new Color(0, 0, 0, i);
                    yield return null;
                }
            }

            yield return new WaitForSeconds(1.5f);
            {
                for (float i = 1; i >= 0; i -= Time.deltaTime * 2)
                {
                    ContinueText.color = new Color(0, 0, 0, i);
                    yield return null;
                }
            }
        }
    }
}
