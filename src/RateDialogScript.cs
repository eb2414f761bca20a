/*
 * Drives the rate-the-app dialog: Start wires its two buttons, Update keeps the selection on one
 * of them, Rate opens an external store page and Cancel closes the dialog.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class RateDialogScript : MonoBehaviour {

    private GameObject lastSelectedGameObject;

    public AudioSource ClickAudio;

    // Use this for initialization
    void Start () {
        GameObject.Find("DialogOkButton").GetComponent<Button>().onClick.AddListener(() => Rate());

        GameObject.Find("DialogCancelButton").GetComponent<Button>().onClick.AddListener(() => Cancel());

        // With a gamepad the Cancel button is preselected, so the controller starts on the choice
        // that just dismisses the dialog.
        if (GameReferrer.IsGamepadConnected()) {
            //reset selection after scene change for  controller
            EventSystem.current.SetSelectedGameObject(GameObject.Find("DialogCancelButton"));
            lastSelectedGameObject = GameObject.Find("DialogCancelButton");
        }
    }

    // Update is called once per frame
    void Update () {
        if (Input.GetKeyDown(KeyCode.Escape)) {
            Cancel();
        }

        var selected = EventSystem.current.currentSelectedGameObject;
        // If focus leaves both dialog buttons or is lost, it is pulled back to the last remembered
        // one, keeping navigation inside the dialog.
        if (selected == null ||
            (!selected.name.Equals("DialogOkButton") &&
            !selected.name.Equals("DialogCancelButton"))) {

            EventSystem.current.SetSelectedGameObject(lastSelectedGameObject);
        }
    }

    void Rate() {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.dalvetec.twoplayerquizultimate");
        Cancel();
    }

    void Cancel() {
        ClickAudio.Play();
        // Sets the shared resetSelectables flag before the dialog canvas is deactivated.
        GameReferrer.resetSelectables = true;
        GameObject.Find("RateDialogCanvas").SetActive(false);
    }
}
