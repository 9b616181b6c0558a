/*
 * Asks the user for a component name in a dialog, then creates a folder of that name under the
 * given directory and writes a solution file of the same name into it. The constructor stores the
 * format version and year strings that go into the solution header. The folder must be created
 * before the solution is written, because the file is opened inside that folder.
 */
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace selvolin.plugins.newsolution
{
    class NewSolutionCreator
    {
        readonly string versionAsNumeric;
        readonly string versionAsYear;
        internal NewSolutionCreator(string versionAsNumeric, string versionAsYear) 
        {
            this.versionAsNumeric = versionAsNumeric;
            this.versionAsYear = versionAsYear;
        }
        internal void CreateComponentAt(string dicionary)
        {
            var cnd = new ComponentenNameDialog();
            // Any dialog result other than OK, such as a cancel, returns before anything is
            // written to disk.
            if (cnd.ShowDialog() != DialogResult.OK) return;
            CreateFolder(dicionary, cnd.ComponentName);
            CreateSolution(dicionary, cnd.ComponentName);
        }
        void CreateSolution(string dicionary, string componentName)
        {
            var subFolderName = GetSubfolderName(dicionary, componentName);
            var pathFile = Path.Combine(subFolderName, string.Format("{0}.sln", componentName));
            // An existing solution is not overwritten: the user gets an error box and the method
            // returns, while the folder created just before stays in place.
            if (File.Exists(pathFile))
            {
                MessageBox.Show(string.Format("{0}\nalready exists.", pathFile), "selvolin NewSolution plugin", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // UTF8Encoding(true) writes a byte order mark first, and the blank line written next
            // places the format header on the second line.
            using (var w = new StreamWriter(File.Open(pathFile, FileMode.Create), new UTF8Encoding(true)))
            {
                w.WriteLine();
                // With "10.00" and "2008", this and the next line give "Microsoft Visual Studio
                // Solution File, Format Version 10.00" and "# Visual Studio 2008".
                w.WriteLine(string.Format("Microsoft Visual Studio Solution File, Format Version {0}", versionAsNumeric));
                w.WriteLine(string.Format("# Visual Studio {0}", versionAsYear));
                w.WriteLine("Global");
                w.WriteLine("\tGlobalSection(SolutionConfigurationPlatforms) = preSolution");
                w.WriteLine("\t\tDebug|Any CPU = Debug|Any CPU");
                w.WriteLine("\t\tRelease|Any CPU = Release|Any CPU");
                w.WriteLine("\tEndGlobalSection");
                w.WriteLine("\tGlobalSection(SolutionProperties) = preSolution");
                w.WriteLine("\t\tHideSolutionNode = FALSE");
                w.WriteLine("\tEndGlobalSection");
                w.WriteLine("EndGlobal");
            }
        }
        void CreateFolder(string dicionary, string componentName)
        {
            var subFolderName = GetSubfolderName(dicionary, componentName);
            // CreateDirectory does not fail when the folder already exists, so a repeated name
            // goes on to the existence check in CreateSolution.
            Directory.CreateDirectory(subFolderName);
        }

        string GetSubfolderName(string dicionary, string componentName)
        {
            return Path.Combine(dicionary, componentName);
        }
    }
}
