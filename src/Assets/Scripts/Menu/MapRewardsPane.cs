/*
 * Shows one reward group per map of a game mode in a vertical scroll list, rebuilt on each Load.
 */
using UnityEngine;

public class MapRewardsPane : Pane
{

    public VerticalScrollList scrollList;
    private MapRewardGroupDisplay[] groupDisplays;

    public override void Init()
    {
        base.Init();
        scrollList.Init();
    }

    public void Load(GameModeData modeData)
    {
        ClearDisplays();
        groupDisplays = new MapRewardGroupDisplay[modeData.MapCount];
        MapData[] maps = modeData.maps;
        for (int i = 0; i < groupDisplays.Length; i++)
        {
            groupDisplays[i] = MapRewardGroupDisplay.Create(maps[i]);
            // Each group passes its own height, so the list can space out groups of different
            // sizes.
            scrollList.AddElement(groupDisplays[i].transform, groupDisplays[i].GetHeight());
        }

        // RefreshEnd is called once, after all groups have been added.
        scrollList.RefreshEnd();
    }

    public override void Refresh()
    {
        // A prior Load is required, because groupDisplays is created only there.
        foreach (MapRewardGroupDisplay display in groupDisplays)
        {
            display.Refresh();
        }
    }

    void ClearDisplays()
    {
        scrollList.Clear();
    }

    protected override void WillShow()
    {
        base.WillShow();
    }

    void CloseAction()
    {
        MenuControl.instance.GoBack();
    }
}
