/*
 * Per-note behaviour: opens or closes the note's zoom camera through GameController and toggles
 * between opened and closed sprites, showing or hiding the extension. It also hands the note to
 * the pneumatic tube when released while shrunk.
 */
using UnityEngine;

public class NoteHandler : MonoBehaviour
{

    public Camera zoomCam;
    public GameObject extension;
    public Sprite opened;
    public Sprite closed;
    public bool isExpanded = true;
    private GameController gameController;
    private SpriteRenderer sr;

    void Start()
    {
        gameController = GameObject.FindGameObjectWithTag(Tags.gameController).GetComponent<GameController>();
        sr = GetComponent<SpriteRenderer>();
    }

    void Update()
    {
        // A scale of exactly 0.5 is set by OutputTube while the note is held over the tube, so
        // releasing there submits it.
        if (transform.localScale.x == 0.5f && Input.GetMouseButtonUp(0))
        {
            GameObject.FindGameObjectWithTag(Tags.pneumatic).GetComponent<OutputTube>().GiveNote(transform);
        }
    }

    public void Reader()
    {
        gameController.OpenInReader(zoomCam, !zoomCam.gameObject.activeInHierarchy);
    }

    public void Expand()
    {
        isExpanded = !isExpanded;
        if (isExpanded)
        {
            sr.sprite = opened;
        }
        else
        {
            sr.sprite = closed;
        }

        extension.SetActive(isExpanded);
    }
}
