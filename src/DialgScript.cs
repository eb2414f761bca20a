/*
 * Drives the quit confirmation dialog. OK loads the Start scene, while Cancel or Escape hides
 * DialogCanvas and sets GameReferrer.resetSelectables so the scene behind can restore its focus.
 * With a gamepad, focus starts on Cancel.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class DialgScript : MonoBehaviour
{
    /// <summary>
    /// Object that Update restores as the selection; set to the Cancel button only when a gamepad
    /// is connected at start.
    /// </summary>
    GameObject lastSelectedGameObject;
    public AudioSource ClickAudio;

    private void Start()
    {
        GameObject.Find("DialogOkButton").GetComponent<Button>().onClick.AddListener(delegate { Quit(); });
        GameObject.Find("DialogCancelButton").GetComponent<Button>().onClick.AddListener(delegate { Cancel(); });

        if (GameReferrer.IsGamepadConnected())
        {
            EventSystem.current.SetSelectedGameObject(GameObject.Find("DialogCancelButton"));
            lastSelectedGameObject = GameObject.Find("DialogCancelButton");
        }   
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape)) Cancel();

        // Holds focus on the two dialog buttons so gamepad navigation cannot leave the dialog.
        if (EventSystem.current.currentSelectedGameObject == null || !(EventSystem.current.currentSelectedGameObject.name.Equals("DialogOkButton") || EventSystem.current.currentSelectedGameObject.name.Equals("DialogCancelButton"))) {
            EventSystem.current.SetSelectedGameObject(lastSelectedGameObject);
        }
    }

    void Quit()
    {
        ClickAudio.Play();
        SceneManager.LoadScene("Start");
    }

    void Cancel()
    {
        ClickAudio.Play();
        // Read and cleared by the quiz scene's Update, which then refocuses an answer button.
        GameReferrer.resetSelectables = true;
        GameObject.Find("DialogCanvas").SetActive(false);
    }  
}
