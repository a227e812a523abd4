/*
 * Shows the Right and Wrong totals from PlayerPrefs as the closing message, then after three
 * seconds loads the next scene by build index.
 */
using UnityEngine;
using System.Collections;

public class ScoreShow : MonoBehaviour {
    private TextMesh txtMesh;
    // Use this for initialization
    void Start () {

        txtMesh = GetComponent<TextMesh>();
        txtMesh.text = "You corrected " + PlayerPrefs.GetInt("Right") + " newspapers to the satisfaction of Big Brother!" 
            + "\n" + "You messed up " + PlayerPrefs.GetInt("Wrong")+ " newspapers in the glory of the brotherhood!"
            +"\n\n\nYou have been sentenced to execution by \nfiring squad for your crimes against Oceania";
        StartCoroutine(GoToCutscene());
	}

    IEnumerator GoToCutscene()
    {
        yield return new WaitForSeconds(3);
        Application.LoadLevel(Application.loadedLevel + 1);
    }
}
