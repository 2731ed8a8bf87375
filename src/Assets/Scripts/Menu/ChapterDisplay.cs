/*
 * Shows a chapter's name and mode count in a horizontal list and passes taps to its chapter pane.
 */
using UnityEngine;

public class ChapterDisplay : MonoBehaviour
{
    public TextMesh nameDisplay;
    ChapterPane pane;
    ChapterData chapterData;

    public void Init(ChapterPane pane, ChapterData chapterData, HorizontalScrollList scrollList)
    {
        this.pane = pane;
        this.chapterData = chapterData;
        // The list parents and places the display before its text is set.
        scrollList.AddElement(transform);
        Refresh();
    }

    public void Refresh()
    {
        nameDisplay.text = chapterData.displayName + "\n" + chapterData.ModeCount + " modes";
    }

    void TapAction()
    {
        pane.ChooseChapter(chapterData);
    }
}
