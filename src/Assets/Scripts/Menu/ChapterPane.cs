/*
 * Builds the chapter selection screen by binding each chapter from the data manager to the
 * pre-placed ChapterDisplay at the same index, and passes a chosen chapter to MenuControl.
 */
using UnityEngine;

public class ChapterPane : Pane
{
    public ChapterDataManager chapterDatas;

    public HorizontalScrollList scrollList;

    public ChapterDisplay[] chapterDisplays;

    public string paneTitle = "Tap to Choose Your Chapter";

    public override void Init()
    {
        scrollList.Init();
        //get chapter data from manager
        chapterDatas = DataManager.Instance.chapterDataManager;
        // chapterDisplays must hold at least as many entries as there are chapters; any extra
        // displays are left uninitialized.
        for (int i = 0; i < chapterDatas.Count; i++)
        {
            chapterDisplays[i].Init(this, chapterDatas[i], scrollList);
        }
        base.Init();
    }
        
    public override void Refresh()
    {
        for (int i = 0; i < chapterDatas.Count; i++)
        {
            chapterDisplays[i].Refresh();
        }
    }
    public void ChooseChapter(ChapterData chapterData)
    {
        MenuControl.instance.ChapterPicked(chapterData);
    }

    public void BackAction()
    {
        Back();
    }
}
