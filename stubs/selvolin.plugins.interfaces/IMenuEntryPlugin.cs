// Stand-in for the contract that the selvolin host hands its plugins; the host itself can't be had.
using System;

namespace selvolin.plugins.interfaces
{
    /// <summary>
    /// A plugin that offers one entry in the host's menu.
    /// </summary>
    public interface IMenuEntryPlugin
    {
        /// <summary>
        /// Where the entry stands in the menu, lowest first.
        /// </summary>
        int PositionHint { get; }

        string MenuDisplayText { get; }

        string HelpText { get; }

        /// <summary>
        /// What the entry does; it gets the folder.
        /// </summary>
        Action<string> Command { get; }
    }
}
