/*
 * Darkens a text option while the pointer is over it and, on click, passes its text to the
 * WordOfInterest above it in the hierarchy.
 */
using UnityEngine;

public class AssociatedWord : MonoBehaviour
{
    private TextMesh txtMesh;
    private Color startColor;
    private Color overColor;
    public float mouseOverColorThing = -0.2f;

    void Start()
    {
        txtMesh = GetComponent<TextMesh>();
        startColor = txtMesh.color;
        // With the default -0.2, the red, green and blue of the start colour each drop by 0.2 on
        // hover.
        overColor = new Color(mouseOverColorThing, mouseOverColorThing,mouseOverColorThing);
    }

    void OnMouseOver()
    {
        txtMesh.color = startColor + overColor;
    }

    void OnMouseExit()
    {
        txtMesh.color = startColor;
    }

    void OnMouseUp()
    {
        GetComponentInParent<WordOfInterest>().SetNewWord(txtMesh.text);
    }
}
