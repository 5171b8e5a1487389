/*
 * Drives the warehouse panel against canned getWareHouseData replies keyed by tab number, and
 * reads each spawned wareItem back as sprite names plus count text. The tests cover which tab the
 * panel requests on opening, how slots hide and show again as lists shrink and grow, and how crop
 * ids map to sprites on each tab.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class WareHouseTests
{
    static string[] Items()
    {
        // Each entry lists the sprite names from the item's SpriteRenderers and then its Images,
        // followed by the count text. The crop test keeps only the first word.
        return Engine.All(true).Where(g => g.name == "wareItem(Clone)").Select(g =>
            string.Join(" ", g.GetComponentsInChildren<SpriteRenderer>().Select(r => r.sprite.name)
                .Concat(g.GetComponentsInChildren<UnityEngine.UI.Image>().Select(i => i.sprite.name))) + " " + g.GetComponent<WareItem>().wareNumTv.text).ToArray();
    }

    /// <summary>The tab's toggle turned on, its siblings off, and its OnValueChanged.</summary>
    static void OnTab(string tab)
    {
        // Passing true includes inactive toggles, so tabs that are currently hidden are still
        // switched.
        foreach (var toggle in GameScene.Find("tabList").GetComponentsInChildren<UnityEngine.UI.Toggle>(true))
        {
            toggle.isOn = toggle.gameObject.name == "tab" + tab;
        }
        GameScene.Tap("WareHouse", "setContentList", tab);
        Engine.Frame();
    }

    [Fact]
    public void OpeningTheWareHousePlacesItsItems()
    {
        var host = Scene.Start("{'getWareHouseData 1': {'landList': [{'id': 2, 'ownNum': 3}, {'id': 9, 'ownNum': 1}]}}");
        GameScene.Find("WareHouse").SetActive(true);
        Engine.Frame();
        // Opening the panel requests tab 1 by itself, before any toggle is touched.
        Assert.Equal("getWareHouseData(1)", host.Calls.Last());
        Assert.Equal(new[] {"LAND_FAN_QIE 3", "LAND_CAO_MEI 1"}, Items());
    }

    [Fact]
    public void ShorterListHidesTheSlotsPastItAndALongerOneShowsThemAgain()
    {
        // Tab 2's single entry has no ownNum, so it reads "LUO_BO 0". Tab 3's ten entries carry no
        // id, only ownNum 7.
        Scene.Start("{'getWareHouseData 1': {'landList': [{'id': 1}, {'id': 2}, {'id': 3}]}, 'getWareHouseData 2': {'landList': [{'id': 4}]}, " +
                    "'getWareHouseData 3': {'landList': [" + string.Join(", ", Enumerable.Repeat("{'ownNum': 7}", 10)) + "]}}");
        GameScene.Find("WareHouse").SetActive(true);
        Engine.Frame();
        foreach (var tab in new[] {"2", "3"})
        {
            OnTab(tab);
            if (tab == "2") Assert.Equal(new[] {"LUO_BO 0"}, Items());
        }
        // Tab 3 shows the accelerator sprite for each entry, and only nine of the ten entries come
        // back as items.
        Assert.Equal(Enumerable.Repeat("accelerator 7", 9), Items());
    }

    [Theory]
    [InlineData("1", "LAND_BAI_CAI LAND_FAN_QIE LAND_NAN_GUA LAND_LUO_BO LAND_YU_MI LAND_QIE_ZI LAND_XI_GUA LAND_PU_TAO LAND_BAI_CAI")]
    [InlineData("2", "BAI_CAI FAN_QIE NAN_GUA LUO_BO YU_MI QIE_ZI XI_GUA CAO_MEI BAI_CAI")]
    public void CropIdsMapInOrderAndOthersToTheFirst(string tab, string sprites)
    {
        // Tab 1 maps ids 1 to 8 in order and 9 to CAO_MEI. Tab 2 maps 9 to CAO_MEI. The last id in
        // each list (10 and 0) falls back to BAI_CAI.
        var ids = tab == "1" ? new[] {1, 2, 3, 4, 5, 6, 7, 8, 10} : new[] {1, 2, 3, 4, 5, 6, 7, 9, 0};
        Scene.Start("{'getWareHouseData " + tab + "': {'landList': [" + string.Join(", ", ids.Select(i => "{'id': " + i + "}")) + "]}}");
        GameScene.Find("WareHouse").SetActive(true);
        OnTab(tab);
        Assert.Equal(sprites, string.Join(" ", Items().Select(i => i.Split(' ')[0])));
    }
}
