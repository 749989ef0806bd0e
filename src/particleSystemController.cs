using UnityEngine;

public class particleSystemController : MonoBehaviour
{
    public Camera camera;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // The parent's rect, which localPosition is set against; this object's own rect moves with it.
    RectTransform rectTransform
    {
        get { return transform.parent as RectTransform; }
    }

    void Update()
    {
        Vector2 localPoint;
        // Converts the mouse position into a point local to the parent's RectTransform.
        RectTransformUtility.ScreenPointToLocalPointInRectangle(
            rectTransform, Input.mousePosition,
            GetComponentInParent<Canvas>().worldCamera, // Can be null if the Canvas is Screen Space Overlay
            out localPoint);

        Vector2 normalized = Rect.PointToNormalized(rectTransform.rect, localPoint);

        // The normalised 0..1 position is scaled to 0..100 and kept 250 units in front on z.
        transform.localPosition = new Vector3(normalized.x * 100, normalized.y * 100,-250f);
    }





}
