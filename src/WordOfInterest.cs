using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Clickable blank for a replaceable word; clicking it toggles its option list.
/// </summary>
public class WordOfInterest : MonoBehaviour {

    public GameObject associatedPrefab;

    private TextMesh txtMesh;
    [HideInInspector]
    public int number;
    private List<GameObject> opts = new List<GameObject>();
    private bool isExpanded = false;
    // Use this for initialization
    public void Setup(List<string> words, string word, int wordNum) {

        number = wordNum;
        txtMesh = GetComponent<TextMesh>();
        txtMesh.text = word;


        for (int i = 0; i < words.Count; i++)
        { // creates new options that will be choices in order to change the word
            CreateWordOption(i + 1, words[i]);
        }
        SetupBoxCol(gameObject, word);

    }
    void SetupBoxCol(GameObject go, string word)
    {
        BoxCollider2D _boxCol = go.GetComponent<BoxCollider2D>();
        // Width scales with character count: a 5-letter word gives a 50 by 20 collider offset to
        // (25, -10).
        _boxCol.size = new Vector2(word.ToCharArray().Length * 10, 20); // sets up the correct size for the box collider
        _boxCol.offset = new Vector2(word.ToCharArray().Length * 5, -10); // sets up the correct offset for the box collider
    }

    void CreateWordOption(int num, string name)
    {
        GameObject go = Instantiate(associatedPrefab, transform); // make a prefab
        // Options stack downward 0.25 units apart, starting at 1 so the first sits below the word.
        go.transform.position += new Vector3(0, -0.25f * num, 0); // set up a position
        go.GetComponent<TextMesh>().text = name; // give it a text name
        opts.Add(go); // add it to list

        SetupBoxCol(go, name); // make a box coll
        go.SetActive(false); // dont show it
        isExpanded = false;
    }

    public void SetNewWord(string word)
    { // sets the new to the one held by the options, then destroys all the options 
        // Destroying itself also removes the child options, so each word can be changed once.
        GetComponentInParent<NewsText>().ChangeWord(word, number);
        Destroy(gameObject);

    }

    void OnMouseDown()
    { // shows and hides word options
        isExpanded = !isExpanded;
        for (int i = 0; i < opts.Count; i++)
        {
            opts[i].SetActive(isExpanded);
        }
    }


}
