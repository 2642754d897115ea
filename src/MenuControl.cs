using UnityEngine;
using System.Collections;

/// <summary>
/// Switches between the screen windows. A move turns the new window on at once and records it in
/// GameManager.mainScene. A coroutine turns the previous window off 1.5 s later, once its slide has
/// finished. A counter keeps IsSceneMoving true while any move is still pending. The credits object
/// is shown by CreditMove and hidden when tapped.
/// </summary>
public class MenuControl : MonoBehaviour
{
    static private MenuControl _Instance;
    public static MenuControl Instance
    {
        get
        {
            if (_Instance == null)
                _Instance = FindObjectOfType(typeof (MenuControl)) as MenuControl;

            return _Instance;
        }
    }

    /// <summary>
    /// True from a move's start until every pending move's delay has ended.
    /// </summary>
    public bool IsSceneMoving;

    // The screen windows, inactive until opened.
    public GameObject CollectionWindow, MissionWindow, ShopWindow, JobWindow, MySpaceWindow, PromoteWindow;
    public GameObject Credit;

    /// <summary>
    /// Number of SceneMoveEnd coroutines still waiting. With two quick moves it reads 2, then 1,
    /// then 0.
    /// </summary>
    int MoveCount;

    void Start()
    {
        UIEventListener.Get(Credit).onClick = CreditClick;
    }

    public void InGameMove() { SceneMove(MainScene.Ingame); }
    public void CollectionMove() { SceneMove(MainScene.Collection); }
    public void MissionMove() { SceneMove(MainScene.Mission); }
    public void ShopMove() { SceneMove(MainScene.Shop); }
    public void JobMove() { SceneMove(MainScene.Job); }
    public void MySpaceMove() { SceneMove(MainScene.MySpace); }
    public void PromoteMove() { SceneMove(MainScene.Promote); }

    public void CreditMove()
    {
        Credit.SetActive(true);
    }

    void CreditClick(GameObject obj)
    {
        Credit.SetActive(false);
    }

    GameObject SceneWindow(MainScene scene)
    {
        switch (scene)
        {
            case MainScene.Collection: return CollectionWindow;
            case MainScene.Mission: return MissionWindow;
            case MainScene.Shop: return ShopWindow;
            case MainScene.Job: return JobWindow;
            case MainScene.MySpace: return MySpaceWindow;
            case MainScene.Promote: return PromoteWindow;
        }
        // Ingame, or any unlisted value, has no window.
        return null;
    }

    // The new window is active at once (its OnEnable slides it up); the old one is turned off once it has slid down.
    void SceneMove(MainScene scene)
    {
        // The old window is captured before mainScene changes; afterwards it can no longer be
        // looked up.
        GameObject before = SceneWindow(GameManager.mainScene);
        GameManager.mainScene = scene;
        if (SceneWindow(scene) != null)
            SceneWindow(scene).SetActive(true);

        IsSceneMoving = true;
        MoveCount++;
        StartCoroutine(SceneMoveEnd(before));
    }

    IEnumerator SceneMoveEnd(GameObject before)
    {
        yield return new WaitForSeconds(1.5f);

        // If the user returns to the same screen within 1.5 s, that window stays on. Shop, then
        // Job, then Shop again leaves Shop active and turns only Job off.
        if (before != null && before != SceneWindow(GameManager.mainScene))
            before.SetActive(false);

        MoveCount--;
        // The flag clears only when the last pending move ends, not the first.
        IsSceneMoving = MoveCount > 0;
    }
}
