/*
 * Lets the player place the quiz pin by pressing or dragging on the map and stores that spot as
 * whole pixels in the map's current rect. The Get and Convert methods translate between those
 * pixels and the original image size from SetOriginalSize.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;

public class MapScript : MonoBehaviour, IPointerDownHandler, IDragHandler
{
    public GameObject Pin;
    public GameObject NextPlayerButton;

    int x;
    int y;

    int originalWidth;
    int originalHeigth;

    /// <summary>
    /// Horizontal gap between the pointer and the pin, multiplied by the canvas scale in Start.
    /// </summary>
    private float offset = 50;

    // Use this for initialization
    void Start()
    {
        //calculate factor
        Vector3 scale = GameObject.Find("Canvas").GetComponent<RectTransform>().localScale;
        offset *= scale.x;

        Pin.GetComponent<RectTransform>().sizeDelta = new Vector2(100 * scale.x, 100 * scale.x);

        Debug.Log("factor: " + scale.x);
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        Pin.transform.position = new
        Vector3(eventData.position.x - offset, eventData.position.y, 0);

        StorePosition(eventData.position);
    }

    public void OnDrag(PointerEventData eventData)
    {
        Pin.transform.position = new
        Vector3(eventData.position.x - offset, eventData.position.y, 0);

        StorePosition(eventData.position);
    }

    /// <summary>
    /// Adding half the rect size turns a centred-pivot local point into coordinates from the
    /// lower-left corner; the pin offsets are then subtracted and y is capped at the rect height.
    /// </summary>
    private void StorePosition(Vector2 position)
    {
        Vector2 localPoint;
        RectTransform rect = GetComponent<RectTransform>();

        if (!RectTransformUtility.ScreenPointToLocalPointInRectangle(rect, position, null, out localPoint))
        {
            return;
        }

        int col = (int)localPoint.x;
        int row = (int)localPoint.y;

        if (col < 0)
        {
            col += (int)rect.rect.width / 2;
        }
        else
        {
            col += (int)rect.rect.width / 2;
        }


        if (row > 0)
        {
            row += (int)rect.rect.height / 2;
        }
        else
        {
            row += (int)rect.rect.height / 2;
        }

        x = (int)(col - offset * 2);
        y = (int)(row - offset);

        if (y > rect.rect.height)
        {
            y = (int)rect.rect.height;
        }

        if (Pin.activeSelf)
        {
            NextPlayerButton.SetActive(true);
        }
    }

    public double GetPosX()
    {
        RectTransform rect = (RectTransform)transform;
        // Maps to original-image pixels: x 400 in a rect 955.5 wide, with an original width of
        // 1911, gives 800.
        return x / rect.rect.width * originalWidth;
    }

    public double GetPosY()
    {
        RectTransform rect = (RectTransform)transform;
        return y / rect.rect.height * originalHeigth;
    }

    public float ConvertX(double value)
    {
        RectTransform rect = (RectTransform)transform;
        return (float)(value / originalWidth * rect.rect.width);
    }

    public float ConvertY(double value)
    {
        RectTransform rect = (RectTransform)transform;
        return (float)(value / originalHeigth * rect.rect.height);
    }

    public void SetOriginalSize(int w, int h)
    {
        originalWidth = w;
        originalHeigth = h;
    }

    public void CalculatePositionManually()
    {
        // Adds the offset back so StorePosition gets the point a pointer would have had for this
        // pin position.
        StorePosition(new Vector2(Pin.transform.position.x + offset, Pin.transform.position.y));
    }

    /// <summary>
    /// Ratio of original to displayed width, used to turn screen distances into original-image
    /// pixels.
    /// </summary>
    public float GetScale()
    {
        RectTransform rect = (RectTransform)transform;
        return originalWidth / rect.rect.width;
    }

}
