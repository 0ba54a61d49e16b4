/*
 * Pairs a page with an ordered list of its panels, the last entry being the current panel; the
 * constructor seeds the list with the first panel.
 */
using System.Collections.Generic;

public class PageInfo
{
    private readonly PageController page;

    private readonly LinkedList<PanelController> panels;

    public PageInfo(PageController page, PanelController panel)
    {
        this.page = page;

        panels = new LinkedList<PanelController>();
        panels.AddLast(panel);
    }

    public PageController Page
    {
        get { return this.page; }
    }

    public LinkedList<PanelController> Panels
    {
        get { return this.panels; }
    }

    public PanelController CurrentPanel
    {
        // Throws if the list has been emptied, because Last is then null.
        get { return panels.Last.Value; }
    }
}
