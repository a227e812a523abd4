/*
 * Note zoom camera that hides itself at start. While active, it moves up or down with the scroll
 * wheel scaled by GameController.scrollSpeed, keeping z at -10.
 */
using UnityEngine;

public class ZoomCam : MonoBehaviour {
    private GameController gameController;
    private Vector3 transPos;
	// Use this for initialization
	void Start () {
        gameObject.SetActive(false);
        gameController = GameObject.FindGameObjectWithTag(Tags.gameController).GetComponent<GameController>();
	}
	
	// Update is called once per frame
	void Update () {
        transPos = transform.position;
        transPos = new Vector3(transPos.x, transPos.y + Input.GetAxis("Mouse ScrollWheel") * GameController.scrollSpeed, -10);
        transform.position = transPos;
	}
}
