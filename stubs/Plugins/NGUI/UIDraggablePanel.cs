// Replacement for NGUI's UIDraggablePanel, written from the game's callers: a scrolled list with an
// optional vertical scroll bar. Nothing is laid out, so there are no bounds to recalculate.
using UnityEngine;

public class UIDraggablePanel : MonoBehaviour
{
	public UIScrollBar verticalScrollBar;

	// Brings the scroll bar in line with the content; without layout the bar keeps its value.
	public void UpdateScrollbars(bool recalculateBounds)
	{
	}
}
