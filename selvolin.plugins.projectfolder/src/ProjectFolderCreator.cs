using System.IO;
using System.Windows.Forms;

namespace selvolin.plugins.projectfolder
{
    /// <summary>
    /// Creates selvolin default project structure in specified directory.
    /// </summary>
    internal class ProjectFolderCreator
    {
        /// <summary>
        /// Title of the message boxes shown by this plugin.
        /// </summary>
        const string MESSAGE_TITLE = "selvolin ProjectStructureCreator plugin";

        /// <summary>
        /// Create selvolin default project structure in <param name="directory" />
        /// </summary>
        /// <param name="directory"></param>
        internal void CreateStructureAt(string directory)
        {
            // first check if <param name="directory">is an existing dir
            if (!Directory.Exists(directory))
            {
                // Nothing is created when the path does not exist; the user is only told.
                MessageBox.Show(string.Format("{0}\nIs not an existing directory.\nHowever you managed this, I can't do a thing...", directory),
                   MESSAGE_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // second, if <param name="directory"> is empty
            if (Directory.GetFiles(directory).Length > 0)
            {
                // Only files are counted, so a directory holding just subdirectories passes as
                // empty and gets no prompt.
                DialogResult dlgr = MessageBox.Show(
                    string.Format("{0}\nIs not emty.\nDo you really want to create a project folder structure here?", directory),
                    MESSAGE_TITLE, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                // Any answer but Yes stops here, before a folder is created.
                if (dlgr != DialogResult.Yes) return;
            }

            string[] defaultFolderNames = new string[] { "source", "bin", "build", "lib", "resource" };
            foreach (var folderName in defaultFolderNames)
            {
                string subDirPath = Path.Combine(directory, folderName);
                // CreateDirectory keeps a folder that already exists along with its contents, so a
                // repeated run only adds the missing ones.
                Directory.CreateDirectory(subDirPath);
            }
        }

    }
}
