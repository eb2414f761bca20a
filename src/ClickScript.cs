using UnityEngine;

public class ClickScript : MonoBehaviour {
    // Start is called before the first frame update
    void Start() {
        // Keeps this object alive through later scene loads until it is destroyed explicitly.
        DontDestroyOnLoad(gameObject);
    }

    // Update is called once per frame
    void Update() {

    }
}
