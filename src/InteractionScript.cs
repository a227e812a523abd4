/*
 * Drag-and-drop cursor that follows the mouse in world space. On left press it parents the
 * Movable-layer object under it, so that object moves along until release.
 */
using UnityEngine;

public class InteractionScript : MonoBehaviour
{
    public Transform heldObj;

    private LayerMask clickMask;
    private Camera cam;

    void Start()
    {
        clickMask = LayerMask.GetMask("Movable");
        cam = GameObject.FindGameObjectWithTag(Tags.mainCamera).GetComponent<Camera>();
    }

    void Update()
    {
        Vector2 mPos = cam.ScreenToWorldPoint(Input.mousePosition);
        transform.position = mPos;

        if (Input.GetMouseButtonDown(0))
        {
            // A zero-length ray with zero direction works as a point test at the cursor.
            RaycastHit2D hit2D = Physics2D.Raycast(mPos, Vector2.zero, 0, clickMask);
            if (hit2D)
            {
                
                heldObj = hit2D.transform;
                heldObj.SetParent(transform);
            }
        }

        if (Input.GetMouseButtonUp(0) && (heldObj))
        {
            heldObj.SetParent(null);
            heldObj = null;
        }

    }
}
