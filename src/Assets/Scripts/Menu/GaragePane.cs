/*
 * Fills a horizontal scroll list with one GarageCarDisplay per car from the data manager at Init,
 * and refreshes every display each time the pane is about to show.
 */
using UnityEngine;

public class GaragePane : Pane
{

    CarDataManager carDatas;

    public GarageCarDisplay[] carDisplays;

    public HorizontalScrollList scrollList;

    public override void Init()
    {
        scrollList.Init();
        carDatas = DataManager.Instance.carDataManager;

        carDisplays = new GarageCarDisplay[carDatas.Count];

        for (int i = 0; i < carDatas.Count; i++)
        {
            carDisplays[i] = GarageCarDisplay.Create();
            carDisplays[i].Load(carDatas[i], scrollList);
            scrollList.AddElement(carDisplays[i].transform);
        }
        base.Init();
        // Bounds are fitted after every car has been added.
        scrollList.FitBoundsToLength();

    }

    protected override void WillShow()
    {
        base.WillShow();
        Refresh();
    }

    public override void Refresh()
    {
        for (int i = 0; i < carDisplays.Length; i++)
        {
            carDisplays[i].Refresh();
        }
    }
}
