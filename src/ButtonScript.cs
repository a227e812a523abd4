/*
 * Sprite button that darkens on hover and fires onPressed on mouse release. Other code can call
 * Press to fire the same event.
 */
using UnityEngine;
using UnityEngine.Events;


public class ButtonScript : MonoBehaviour {

	public UnityEvent onPressed;

    private SpriteRenderer sr;
    private Color startColor;
    private Color overColor;
    public float mouseOverColorThing = -0.2f;

    void Start()
    {
        sr = GetComponent<SpriteRenderer>();
        startColor = sr.color;
        overColor = new Color(mouseOverColorThing, mouseOverColorThing, mouseOverColorThing);
    }

    void OnMouseOver()
    {
        sr.color = startColor + overColor;
    }

    void OnMouseExit()
    {
        sr.color = startColor;
    }

    void OnMouseUp()
    {
		Press();
    }

	public void Press()
	{
		// The null check lets a button with no event assigned be pressed without error.
		if(onPressed != null)
		{
			onPressed.Invoke();
		}
	}
}
