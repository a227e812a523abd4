/*
 * Waits a fixed 10.3 seconds after the scene starts, then loads scene 0.
 */
using UnityEngine;
using System.Collections;

public class Cutscene : MonoBehaviour
{
    void Start()
    {

        StartCoroutine(WaitForEndAndGoToMenu()); // 10.3
    }

    IEnumerator WaitForEndAndGoToMenu()
    {
        yield return new WaitForSeconds(10.3f);
        Application.LoadLevel(0);
    }
}
