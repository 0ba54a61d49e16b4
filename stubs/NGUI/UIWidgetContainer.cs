// Stand-in for NGUI (UIWidgetContainer): written from the game's callers, not from NGUI's source.
using UnityEngine;

/// <summary>Common base of the layout components (UIGrid, UITable).</summary>
public abstract class UIWidgetContainer : MonoBehaviour { }
