/*
 * Lazily created singleton that stores the music tag in PlayerPrefs. Because the default is 0,
 * music counts as on until a tag is saved.
 */
using UnityEngine;
using UnityEngine.UI;

public class SaveData
{
    static SaveData instance = null;

    public static SaveData GetIns()
    {
        if (instance == null)
        {
            instance = new SaveData();
        }
        return instance;
    }

    public int isOpenMusic()
    {
        return PlayerPrefs.GetInt(savaMusicKey, 0);//0打开，1关闭
    }

    string savaMusicKey = "MUSIC_KEY_TEST_1";
    public void setMusicTag(int tag)
    {
        PlayerPrefs.SetInt(savaMusicKey, tag);
    }
}
