namespace TelreTia.Common.UIControls
{
    /// <summary>
    /// Where a content is shown in the dock manager.
    /// </summary>
    public enum DockState
    {
        /// <summary>Not shown yet.</summary>
        Unknown,
        /// <summary>A tab of the documents area.</summary>
        Document,
        /// <summary>A window of its own, owned by the main window.</summary>
        Float,
        /// <summary>A window of its own (same as Float).</summary>
        Floating = Float,
        /// <summary>The pane at the left edge.</summary>
        DockLeft,
        /// <summary>The pane at the right edge.</summary>
        DockRight,
        /// <summary>The pane at the top edge.</summary>
        DockTop,
        /// <summary>The pane at the bottom edge.</summary>
        DockBottom,
        /// <summary>Closed with HideOnClose: kept, not shown.</summary>
        Hidden
    }
}
