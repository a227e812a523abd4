/*
 * Menu button handlers: load scene 1 or quit the application.
 */
using UnityEngine;

public class Menu : MonoBehaviour {

    public void StartGame()
    {
        Application.LoadLevel(1);
    }

    public void Quit()
    {
        Application.Quit();
    }
}
