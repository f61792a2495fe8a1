/*
 * Extends ScrollRect so that after a drag the content snaps, with a DOTween move, to the nearest
 * 100-unit cell. Selected holds the zero-based index of that cell.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using DG.Tweening;

public class ScrollList : ScrollRect
{

	int _selected=0;
    int cellSize = 100;

    public int Selected
    {
        get
        {
            return _selected;
        }

        private set
        {
            _selected = value;
        }
    }

   

    public override void OnBeginDrag(PointerEventData eventData)
    {
        // Stops any snap tween that is still running so it does not fight the new drag.
        content.DOKill();
        base.OnBeginDrag(eventData);
    }

    public override void OnEndDrag(PointerEventData eventData)
    {
        base.OnEndDrag(eventData);

        // For example, x = -260 gives (-260-50)/100 = -3.1, which rounds to -3 and negates to 3.
        // The clamp keeps it within 1..childCount, and the decrement makes it zero-based index 2.
        float calculated = (content.anchoredPosition.x - cellSize / 2) / cellSize;
        int selected = (int)Mathf.Round(calculated);
        selected *= -1;
        selected = Mathf.Clamp(selected, 1, content.childCount);
        selected--;
        MoveToSelected(selected);
    }


    protected void MoveToSelected(int selected)
    {
        if(content == null)
        {
            Debug.Log("Content not initialized");
            return;
        }

        _selected = selected;
        content.DOLocalMoveX(GetSelectedPositionX(selected), 0.4f);
    }

    public float GetSelectedPositionX(int selected)
    {
        // Index 0 maps to -50 and index 2 maps to -250, so each cell's centre sits at the anchor.
        return (selected * -cellSize) - cellSize / 2;
    }

}
