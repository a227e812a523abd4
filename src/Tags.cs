/*
 * Tag names shared by the scripts' FindGameObjectWithTag and CompareTag calls.
 */
using UnityEngine;

public class Tags {

    public const string mainCamera = "MainCamera";
    public const string gameController = "GameController";
    public const string pneumatic = "Pneumatic";
    public const string newsPaper = "Newspaper";

}
