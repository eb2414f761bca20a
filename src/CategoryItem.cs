using UnityEngine;
using UnityEngine.UI;

public class CategoryItem : MonoBehaviour {
    /// <summary>
    /// Public so Unity serializes it and it can be set per entry in the Inspector.
    /// </summary>
    public GameReferrer.Categories category;

    // Start is called before the first frame update
    void Start() {
        
    }

    // Update is called once per frame
    void Update() {
        
    }
}
