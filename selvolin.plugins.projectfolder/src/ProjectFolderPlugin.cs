/*
 * Adds a menu entry whose command passes a directory path to ProjectFolderCreator, which checks
 * that the directory exists, asks for confirmation if it already holds files, and then creates the
 * default subfolders.
 */
using System;
using selvolin.plugins.interfaces;

namespace selvolin.plugins.projectfolder
{
    /// <summary>
    /// Project folder structure creator plugin.
    /// </summary>
    public class ProjectFolderPlugin : IMenuEntryPlugin
    {
        #region IMenuEntryPlugin Members
        
        public int PositionHint { get { return 1; } }
        
        public string MenuDisplayText { get { return "Project folder structure"; } }
        
        public string HelpText { get { return "Create a project folder structure"; } }
       
        public Action<string> Command { 
            get { return (s) =>
            {
                // A new creator is built on each run; it holds no state beyond a constant.
                new ProjectFolderCreator().CreateStructureAt(s);                
            }; } 
        }

        #endregion
    }
}
