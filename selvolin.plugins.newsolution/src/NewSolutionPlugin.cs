/*
 * Offers solution creation as menu entries. An abstract base implements the menu plugin contract
 * from two version strings that subclasses supply, and two subclasses fix those strings for 2008
 * and 2010.
 */
using System;
using selvolin.plugins.interfaces;
using System.Windows.Forms;

namespace selvolin.plugins.newsolution
{
    public abstract class NewSolutionPlugin : IMenuEntryPlugin
    {
        #region Abstracts
        protected abstract string VersionAsNumeric { get; }
        protected abstract string VersionAsYear { get; }
        #endregion

        #region IMenuEntryPlugin Member
        public int PositionHint
        {
            get { return 2; }
        }

        public string MenuDisplayText
        {
            // For the year "2010" the menu shows "New Component (2010)".
            get { return "New Component (" + VersionAsYear + ")"; }
        }

        public string HelpText
        {
            get { return "Create a new Component as VS" + VersionAsYear + " Solution"; }
        }

        public Action<string> Command
        {
            get
            {
                // Each call builds a new creator from the current version values, so no state
                // carries over between runs; the string argument is the directory under which the
                // component folder is made.
                return (s) =>
                {
                    new NewSolutionCreator(VersionAsNumeric, VersionAsYear).CreateComponentAt(s);
                };
            }
        }
        #endregion
    }

    public class New2008ComponetPlugin : NewSolutionPlugin
    {
        #region Abstracts
        protected override string VersionAsNumeric
        {
            // This value becomes the Format Version in the solution header, and the year below
            // becomes the "# Visual Studio" line.
            get { return "10.00"; }
        }

        protected override string VersionAsYear
        {
            get { return "2008"; }
        }
        #endregion
    }
    public class New2010ComponetPlugin : NewSolutionPlugin
    {
        #region Abstracts
        protected override string VersionAsNumeric
        {
            get { return "11.00"; }
        }

        protected override string VersionAsYear
        {
            get { return "2010"; }
        }
        #endregion
    }
}
