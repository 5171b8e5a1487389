/*
 * Shows warehouse contents by category in a grid of item slots. setContentList asks the Android
 * activity for one category from 1 to 3. The reply lands in onHomeWareListResult, which only
 * stores the list and raises a flag, and the next Update builds or refreshes the slots from it.
 * Slots are created lazily into wareList, placed at fixed coordinates from wareItemX and
 * wareItemY, and hidden when the category has fewer entries than slots.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class HomeWareControl : MonoBehaviour, GameListenerHelper.IHomeWareListener
{
    public GameObject wareGrid;
    public GameObject wareItem;

    /// <summary>
    /// Slot pool filled lazily by updateWareHouseList. Its length sets how many entries can show
    /// and must not exceed the nine coordinates.
    /// </summary>
    public GameObject[] wareList;
    public GameObject[] tabList;

    private AndroidJavaObject mainActivity;

    /// <summary>
    /// Nine slot positions paired by index: two rows of four at y 190 and y 20 with x -220, -70, 70
    /// and 220, then one at (-220, -160).
    /// </summary>
    private float[] wareItemX = {-220, -70, 70, 220, -220, -70, 70, 220, -220};
    private float[] wareItemY = {190, 190, 190, 190, 20, 20, 20, 20, -160};


    /// <summary>
    /// Current category, 1-based in tabList order; it also selects which WareItem setter
    /// updateWareHouseList calls.
    /// </summary>
    private int clickType = 1;

    private void Awake()
    {
        var jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        mainActivity = jc.GetStatic<AndroidJavaObject>("currentActivity");
    }

    private void Start()
    {
    }

    private void OnEnable()
    {
        Debug.Log("wxw");
        // Requests the last chosen category again each time the object is enabled; the first time,
        // that is 1.
        setContentList(clickType);
    }

    public void setContentList(int type)
    {
        // type is 1-based, so type 2 checks tabList[1]. A call for a toggle that is off requests
        // nothing.
        if (tabList[type - 1].GetComponent<Toggle>().isOn)
        {
            // Set before the request, so the reply is drawn with whatever category is current when
            // Update applies it.
            clickType = type;
            Debug.Log("tab" + type);
            try
            {
                mainActivity.Call("getWareHouseData", new GameListenerHelper.ICallBackListener(this), type);
            }
            catch (Exception e)
            {
                Debug.Log("getWareHouseData ERROR" + e.Message);
            }
        }
    }


    private bool isUpdateSuccess;
    private LandEntity[] tempWareList;

    private void Update()
    {
        // The reply only sets this flag; the grid is rebuilt here inside Unity's frame loop, and
        // then the flag is cleared.
        if (isUpdateSuccess)
        {
            updateWareHouseList(tempWareList);
            isUpdateSuccess = false;
        }
    }

    private void updateWareHouseList(LandEntity[] landList)
    {
        // A null list leaves every slot as it was.
        if (landList != null)
        {
            for (int i = 0; i < wareList.Length; i++)
            {
                if (wareList[i] != null)
                {
                    // Every existing slot is turned on first; the branch below hides those past
                    // the end of a shorter list.
                    wareList[i].SetActive(true);
                }

                // Fewer entries than slots: with 3 entries and 9 slots, slots 0 to 2 are filled or
                // created, and slots 3 to 8 are hidden if they exist.
                if (landList.Length < wareList.Length)
                {
                    if (i < landList.Length)
                    {
                        if (wareList[i] == null)
                        {
                            // Created at the origin, parented to the grid, then given its local
                            // coordinate, so the position is relative to the grid.
                            var item = Instantiate(wareItem, new Vector2(0f, 0f), Quaternion.identity);
                            item.transform.SetParent(wareGrid.transform);
                            item.transform.localPosition = new Vector2(wareItemX[i], wareItemY[i]);

                            // Categories 1, 2 and 3 each call their own type setter; any other
                            // value sets only the count.
                            switch (clickType)
                            {
                                case 1:
                                    item.GetComponent<WareItem>().setFruitType(landList[i].id);
                                    break;
                                case 2:
                                    item.GetComponent<WareItem>().setSeedType(landList[i].id);

                                    break;
                                case 3:
                                    item.GetComponent<WareItem>().setJsjType(landList[i].id);
                                    break;
                            }

                            item.GetComponent<WareItem>().setWareNum(landList[i].ownNum);
                            wareList[i] = item;
                        }
                        else
                        {
                            switch (clickType)
                            {
                                case 1:
                                    wareList[i].GetComponent<WareItem>().setFruitType(landList[i].id);
                                    break;
                                case 2:
                                    wareList[i].GetComponent<WareItem>().setSeedType(landList[i].id);

                                    break;
                                case 3:
                                    wareList[i].GetComponent<WareItem>().setJsjType(landList[i].id);
                                    break;
                            }

                            wareList[i].GetComponent<WareItem>().setWareNum(landList[i].ownNum);
                        }
                    }
                    else
                    {
                        if (wareList[i] != null)
                        {
                            wareList[i].SetActive(false);
                        }
                    }
                }
                else
                {
                    // As many entries as slots or more: every slot is filled from entry i, and
                    // entries past the last slot are not shown.
                    if (wareList[i] == null)
                    {
                        var item = Instantiate(wareItem, new Vector2(0f, 0f), Quaternion.identity);
                        item.transform.SetParent(wareGrid.transform);
                        item.transform.localPosition = new Vector2(wareItemX[i], wareItemY[i]);

                        switch (clickType)
                        {
                            case 1:
                                item.GetComponent<WareItem>().setFruitType(landList[i].id);
                                break;
                            case 2:
                                item.GetComponent<WareItem>().setSeedType(landList[i].id);

                                break;
                            case 3:
                                item.GetComponent<WareItem>().setJsjType(landList[i].id);
                                break;
                        }

                        item.GetComponent<WareItem>().setWareNum(landList[i].ownNum);
                        wareList[i] = item;
                    }
                    else
                    {
                        switch (clickType)
                        {
                            case 1:
                                wareList[i].GetComponent<WareItem>().setFruitType(landList[i].id);
                                break;
                            case 2:
                                wareList[i].GetComponent<WareItem>().setSeedType(landList[i].id);

                                break;
                            case 3:
                                wareList[i].GetComponent<WareItem>().setJsjType(landList[i].id);
                                break;
                        }

                        wareList[i].GetComponent<WareItem>().setWareNum(landList[i].ownNum);
                    }
                }
            }
        }
    }


    public void onHomeWareListResult(LandEntity[] landList)
    {
        // Only stores the list; the UI work waits for the next Update.
        tempWareList = landList;
        isUpdateSuccess = true;
        Debug.Log("onHomeWareListResult" + landList?.Length);
    }


    public void onError(string message)
    {
        // Failures are only logged, and the grid keeps its previous content.
        Debug.Log("tab" + message);
    }
}
