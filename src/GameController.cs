/*
 * Switches between the main camera and a note's zoom camera, and holds the table of replacement
 * words for news texts. NewsText asks CheckWord about each word and turns it into an editable
 * blank when a list comes back. Escape closes any open zoom view.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameController : MonoBehaviour {

    public WordOfInterest wofPrefab;
    /// <summary>
    /// Static so ZoomCam can read it without a reference; it scales the scroll wheel input for the
    /// zoom camera.
    /// </summary>
    [HideInInspector]
    public static float scrollSpeed = 3f;

    private bool isZoomed;
    private Camera curZoomCam;
    private Camera mainCam;

    void Start()
    {
        mainCam = GameObject.FindGameObjectWithTag(Tags.mainCamera).GetComponent<Camera>();
        CheckWord("25");
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // When nothing is zoomed this does nothing, because the request already matches
            // isZoomed, so a null curZoomCam is never touched.
            OpenInReader(curZoomCam, false);
        }
    }

    /// <summary>
    /// Ignores requests that match the current state. Otherwise it shows or hides the zoom camera's
    /// object, sets the main camera to the opposite state, and remembers the camera for Escape.
    /// </summary>
    public void OpenInReader(Camera zoomCam, bool shouldZoom)
    {
        if (shouldZoom != isZoomed)
        {
            zoomCam.gameObject.SetActive(shouldZoom);
            mainCam.enabled = !shouldZoom;
            curZoomCam = zoomCam;
            isZoomed = shouldZoom;
        }

    }

    /// <summary>
    /// Matches exactly and case-sensitively: "yesterday" has options but "Yesterday" returns null.
    /// Most lists include the word itself so it can be kept; "25" and "35" do not.
    /// </summary>
    public List<string> CheckWord(string word)
    {
        List<string> wordOptions = new List<string>();
        switch (word)
        {
            case "25":
                wordOptions.Add("30");
                wordOptions.Add("20");
                break;
            case "35":
                wordOptions.Add("30");
                wordOptions.Add("25");
                wordOptions.Add("20");
                break;
            case "Eurasia":
                wordOptions.Add("Eurasia");
                wordOptions.Add("Eastasia");
                wordOptions.Add("Disputed");
                break;
            case "Eastasia":
                wordOptions.Add("Eastasia");
                wordOptions.Add("Eurasia");
                wordOptions.Add("Disputed");
                break;
            case "Today":
                wordOptions.Add("Tomorrow");
                wordOptions.Add("Today");
                wordOptions.Add("Yesterday");
                break;
            case "yesterday":
                wordOptions.Add("today");
                wordOptions.Add("yesterday");
                break;
            case "confirmed":
                wordOptions.Add("confirmed");
                wordOptions.Add("cancelled");
                break;
            case "same":
                wordOptions.Add("same");
                wordOptions.Add("different");
                break;
            case "liking":
                wordOptions.Add("liking");
                wordOptions.Add("disgust");
                break;
            case "parade":
                wordOptions.Add("parade");
                wordOptions.Add("march");
                break;
            case "boost":
                wordOptions.Add("boost");
                wordOptions.Add("increase");
                break;
            case "boosted":
                wordOptions.Add("boosted");
                wordOptions.Add("increased");
                break;
            case "backed":
                wordOptions.Add("backed");
                wordOptions.Add("supported");
                break;
            case "great":
                wordOptions.Add("great");
                wordOptions.Add("terrible");
                break;
            // Null, not an empty list, marks the word as not editable.
            default:
                return null;
        }
        return wordOptions;

    }
}
