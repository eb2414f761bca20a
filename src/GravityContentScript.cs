using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Fits its rect inside the parent at a fixed aspect ratio, like Unity's aspect ratio fitter, flush
/// to the side that gravity names and centred vertically.
/// </summary>
public class GravityContentScript : MonoBehaviour
{
    public enum Gravity
    {
        Left,
        Right
    }

    public enum AspectMode
    {
        /// <summary>
        /// The rect is left to its owner.
        /// </summary>
        None,
        FitInParent
    }

    /// <summary>
    /// Width divided by height, set in the scene.
    /// </summary>
    public float aspectRatio = 1;

    private Gravity m_Gravity = Gravity.Left;
    private AspectMode m_AspectMode = AspectMode.FitInParent;
    private float lastParentWidth;
    private float lastParentHeight;

    public Gravity gravity
    {
        get { return m_Gravity; }
        set
        {
            if (PropertyUtil.SetStruct(ref m_Gravity, value))
            {
                SetLayout();
            }
        }
    }

    public AspectMode aspectMode
    {
        get { return m_AspectMode; }
        set
        {
            if (PropertyUtil.SetStruct(ref m_AspectMode, value))
            {
                SetLayout();
            }
        }
    }

    void Start()
    {
        SetLayout();
    }

    void Update()
    {
        Rect parentRect = ((RectTransform)transform.parent).rect;
        if (parentRect.width != lastParentWidth || parentRect.height != lastParentHeight)
        {
            SetLayout();
        }
    }

    private void SetLayout()
    {
        Rect parentRect = ((RectTransform)transform.parent).rect;
        lastParentWidth = parentRect.width;
        lastParentHeight = parentRect.height;
        if (m_AspectMode == AspectMode.None)
        {
            return;
        }

        float width = parentRect.width;
        float height = parentRect.height;
        if (width / height > aspectRatio)
        {
            width = height * aspectRatio;
        }
        else
        {
            height = width / aspectRatio;
        }
        float free = parentRect.width - width;
        float margin = (parentRect.height - height) / 2;

        RectTransform rect = (RectTransform)transform;
        rect.anchorMin = new Vector2(0, 0);
        rect.anchorMax = new Vector2(1, 1);
        rect.offsetMin = new Vector2(m_Gravity == Gravity.Right ? free : 0, margin);
        rect.offsetMax = new Vector2(m_Gravity == Gravity.Left ? -free : 0, -margin);
    }
}
