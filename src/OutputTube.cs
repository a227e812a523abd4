/*
 * Submission tube: held notes over its collider shrink and snap to the cursor. A given newspaper
 * has each NewsText checked, the PlayerPrefs Right or Wrong count incremented, and the label
 * coloured green or red. Every given note is destroyed, and once no newspapers remain the next
 * scene loads.
 */
using UnityEngine;
using System.Collections;

public class OutputTube : MonoBehaviour {

    private BoxCollider2D boxCol;
    private Camera cam;
	private TextMesh txt;


	void Start()
    {
        boxCol = GetComponent<BoxCollider2D>();
        cam = GameObject.FindGameObjectWithTag(Tags.mainCamera).GetComponent<Camera>();
		txt = GetComponentInChildren<TextMesh>();
		txt.text = string.Empty;
		// Scene 1 is the one the menu starts, so the counters reset at the start of a run.
		if(Application.loadedLevel == 1)
		{
			print("reset");
			PlayerPrefs.SetInt("Wrong", 0);
			PlayerPrefs.SetInt("Right", 0);
		}
    }

    void OnTriggerStay2D(Collider2D other)
    {
        Vector2 mPos = cam.ScreenToWorldPoint(Input.mousePosition);
        if(boxCol.bounds.Contains(mPos) && other.gameObject.layer == 8)
        {
            other.transform.position = mPos;
            other.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
        }

    }

    public void GiveNote (Transform note)
    {
        if(note.CompareTag(Tags.newsPaper))
        {
			NewsText[] txts = note.GetComponentsInChildren<NewsText>();
			foreach(NewsText nT in txts)
			{
				if (!nT.CheckYoSelf())
				{
					PlayerPrefs.SetInt("Wrong", PlayerPrefs.GetInt("Wrong") + 1);
					txt.color = Color.red;
				}
				else
				{
					PlayerPrefs.SetInt("Right", PlayerPrefs.GetInt("Right") + 1);
					txt.color = Color.green;
				}
			}

			StartCoroutine(CheckIfWon());
        }
        Destroy(note.gameObject);
    }

    void OnTriggerExit2D(Collider2D other)
    {
        Vector2 mPos = cam.ScreenToWorldPoint(Input.mousePosition);
		if (!boxCol.bounds.Contains(mPos) && other.gameObject.layer == 8)
        {
            other.transform.localScale = new Vector3(1, 1, 1);
        }
    }

	IEnumerator CheckIfWon()
	{
		// The short wait lets the Destroy call take effect, since destroyed objects are still
		// found until the end of the frame.
		yield return new WaitForSeconds(0.1f);

		if(GameObject.FindGameObjectsWithTag(Tags.newsPaper).Length == 0)
		{
			Application.LoadLevel(Application.loadedLevel + 1);
		}
	}
}
