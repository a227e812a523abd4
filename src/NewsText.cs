using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Word-wraps an article, replaces words known to GameController with clickable blanks, and
/// compares the edited text with correctString.
/// </summary>
public class NewsText : MonoBehaviour
{

	public int lineLength;
	public WordOfInterest wofPrefab;
	public List<string> words = new List<string>();
	public List<Vector2> wordPos = new List<Vector2>();
	public string correctString;

	private GameController gameController;
	private TextMesh txtMesh;
	private string text;

	void Start()
	{
		gameController = GameObject.FindGameObjectWithTag(Tags.gameController).GetComponent<GameController>();
		txtMesh = GetComponent<TextMesh>();
		text = txtMesh.text;

		SplitUpWords();
		FormatText();
		WordsOfInterest();

	}

	void SplitUpWords()
	{ // splits words up
		// Splits on single spaces only; two spaces in a row give an empty word.
		char[] arr = text.ToCharArray();
		string word = string.Empty;
		for (int i = 0; i < arr.Length; i++)
		{
			string letter = arr[i].ToString();

			if (letter == " ") // gets to the end of each words
			{
				words.Add(word);
				word = string.Empty;
			}
			else
			{ // if it is not the end of a word, add the letter to the word
				word += letter;
			}
		}
		words.Add(word); // since the word doesnt end in a space, the last one has to added like is
	}

	void FormatText()
	{ // makes sure the lines arent too long
		// Rebuilds from words each call, and wordPos with it.
		txtMesh.text = string.Empty; // clear everything up (since this can be called mulitple times)
		wordPos.Clear();
		int lineCount = 0; // count characters in a line
		int lineNum = 0;
		int xPos = 0;

		for (int i = 0; i < words.Count; i++)
		{
			int charNum = words[i].ToCharArray().Length;
			xPos += charNum + 1; // plus 1 for the space

			if (lineCount + charNum > lineLength)
			{// if the char count is greater than the line length, break to a new line
				txtMesh.text += "\n";
				txtMesh.text += words[i] + " ";
				lineCount = charNum;
				lineNum++;
				xPos = charNum + 1;
			}
			else if (charNum > lineLength)
			{ // if the word is too long sdkfhdsoifhjdsnfjewjfjenfwnhjkldfhjksfs
				Debug.LogWarning("Word is too long");

			}
			else // if this all is allright, add the char count to the line count, and add it onto the text to display
			{
				txtMesh.text += words[i] + " ";
				lineCount += charNum;
			}
			// Position is stored after the wrap test, so a word that wraps starts its new line at
			// column 0.
			wordPos.Add(new Vector2(xPos - charNum - 1, lineNum));
		}
	}

	void WordsOfInterest()
	{ // makes the words you can click on to change them
		
		for (int i = 0; i < words.Count; i++)
		{
			List<string> wordOp = gameController.CheckWord(words[i]); // checks to see if theres a word with that name in the gc
			if (wordOp != null)
			{ // if there is
				string tempWord = words[i]; // temp save the word
				words[i] = string.Empty; // get rid of it for now

				for (int j = 0; j < tempWord.ToCharArray().Length; j++)
				{ // holds onto its word length, means the text is still formated right (just with underscores)
					words[i] += "_";
				}

				WordOfInterest _wof = Instantiate(wofPrefab, transform); // make the prefab
				_wof.Setup(wordOp, tempWord, i); // tells the prefab which options to have (based on gc)
				_wof.transform.position = transform.position; // position 
				// Columns map at 1/10 world unit and lines at 1/4.9; e.g. wordPos (12, 2) offsets
				// by (1.2, -0.41).
				_wof.transform.position += new Vector3(wordPos[i].x / 10, -wordPos[i].y / 4.9f);
				
				FormatText(); // calls again, to reformat text to show the new words
			}
		}
	}

	public void ChangeWord(string word, int number)
	{
		words[number] = word;
		FormatText();
		// The re-wrapped text can move the blanks still open, so their clickable words follow them.
		foreach (WordOfInterest wof in GetComponentsInChildren<WordOfInterest>())
			wof.transform.position = transform.position + new Vector3(wordPos[wof.number].x / 10, -wordPos[wof.number].y / 4.9f);
	}

	/// <summary>
	/// True only when the words joined by single spaces equal correctString, ignoring line breaks.
	/// </summary>
	public bool CheckYoSelf()
	{ // checks if the string is correct by forgetting about line breaks, if the paragraph is correct
		string checkTxt = string.Empty;
		for(int i = 0; i < words.Count; i ++)
		{
			checkTxt += words[i] + " ";
		}
		if((checkTxt) == (correctString + " "))
		{
			return true;
		}
		else
		{
			return false;
		}
		
	}
}
