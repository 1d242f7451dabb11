using System;

namespace TelreTia.Common.UIControls
{
    /// <summary>
    /// The states a content may take (Content.AllowedStates).
    /// </summary>
    [Flags]
    public enum ContentStates
    {
        /// <summary>As a document.</summary>
        Show = 1,
        /// <summary>Hidden.</summary>
        Hide = 2,
        /// <summary>As a window of its own.</summary>
        Float = 4,
        /// <summary>At the left edge.</summary>
        DockLeft = 8,
        /// <summary>At the right edge.</summary>
        DockRight = 16,
        /// <summary>At the top edge.</summary>
        DockTop = 32,
        /// <summary>At the bottom edge.</summary>
        DockBottom = 64
    }
}
