/*
 * Lazily created shared instance whose gameClick flag gates click handlers and is reset to true by
 * most native callbacks.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
/// <summary>
/// 游戏按键操作工具
/// </summary>
public class GameClickControl
{
    private static GameClickControl instance;
    public bool gameClick = true;

    public int seedId;

    public int seedNum;

    public static GameClickControl GetGameClick()
    {
        if (instance == null)
        {
            instance = new GameClickControl();
        }

        return instance;
    }
}
