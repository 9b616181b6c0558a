/*
 * Drives each plugin's Command end to end through the same LoadPlugins the example host uses, on a
 * fresh temporary folder for each test that Dispose deletes. Run answers the windows a command
 * opens by polling for visible forms on a WinForms timer. This lets the tests type names, press
 * buttons, close dialogs and read window titles with no person at the keyboard. Parallel runs are
 * turned off for the assembly, since the tests share the process-wide registry and the
 * Application.OpenForms list.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using selvolin.plugins.interfaces;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace selvolin.tests
{
    /// <summary>
    /// Each job through the plugins as the example host loads them, on a scratch folder.
    /// </summary>
    public class PluginTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so every test gets its own empty folder, and
        /// Dispose removes it together with its contents.
        /// </summary>
        readonly string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());

        /// <summary>
        /// A static constructor runs before the first instance is made, so the variable is already
        /// set before any test touches Registry.
        /// </summary>
        static PluginTests()
        {
            // a registry of the tests' own: the machine's stays as it is
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString()));
        }

        public PluginTests()
        {
            Directory.CreateDirectory(folder);
        }

        public void Dispose()
        {
            Directory.Delete(folder, true);
        }

        static IMenuEntryPlugin[] Plugins
        {
            // Each access loads the plugins again and creates new instances.
            get { return example.Program.LoadPlugins(AppDomain.CurrentDomain.BaseDirectory); }
        }

        /// <summary>
        /// Runs the entry on a folder; the windows it opens are handed to <paramref name="answers"/> in turn, and the last one's title returned.
        /// </summary>
        static string Run(string menuDisplayText, string folder, params Action<Form>[] answers)
        {
            string title = null;
            var pending = new Queue<Action<Form>>(answers);
            // A WinForms timer only ticks while a message loop is pumping, as it does while
            // Command shows a modal window, so each tick can reach the window that is blocking
            // Command.
            var timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                var form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible);
                // No window is visible yet, so the timer waits for a later tick.
                if (form == null) return;
                title = form.Text;
                pending.Dequeue()(form);
                // The timer stops once every answer has been used, so it never dequeues from an
                // empty queue.
                if (pending.Count == 0) timer.Stop();
            };
            timer.Start();
            Plugins.Single(p => p.MenuDisplayText == menuDisplayText).Command(folder);
            timer.Dispose();
            // The title stays null if the command opened no window.
            return title;
        }

        [Fact]
        public void MenuListsAllEntriesByPositionHint()
        {
            // The two entries with hint 2 keep the order in which they were loaded, because
            // Enumerable.OrderBy is a stable sort.
            Assert.Equal(new[] { "1 Project folder structure", "2 New Component (2008)", "2 New Component (2010)", "10 open Powershell" },
                Plugins.Select(p => p.PositionHint + " " + p.MenuDisplayText));
        }

        [Fact]
        public void ProjectFolderStructureFillsEmptyFolder()
        {
            Run("Project folder structure", folder, f => f.Close());
            Assert.Equal(new[] { "bin", "build", "lib", "resource", "source" }, Directory.GetDirectories(folder).Select(Path.GetFileName).OrderBy(n => n));
        }

        [Fact]
        public void ProjectFolderStructureOnMissingFolderShowsErrorAndCreatesNothing()
        {
            var missing = Path.Combine(folder, "missing");
            Assert.Equal("selvolin ProjectStructureCreator plugin", Run("Project folder structure", missing, f => f.Close()));
            Assert.False(Directory.Exists(missing));
        }

        [Theory]
        [InlineData(DialogResult.Yes, 5)]
        [InlineData(DialogResult.No, 0)]
        public void ProjectFolderStructureAsksBeforeFillingFolderWithFiles(DialogResult answer, int created)
        {
            File.WriteAllText(Path.Combine(folder, "file.txt"), "");
            // Setting DialogResult on a modal form closes it with that result. Yes should create
            // the five folders, and No should create none.
            Assert.Equal("selvolin ProjectStructureCreator plugin", Run("Project folder structure", folder, f => f.DialogResult = answer));
            Assert.Equal(created, Directory.GetDirectories(folder).Length);
        }

        [Fact]
        public void NewComponentCreatesNamedSolution()
        {
            Run("New Component (2010)", folder, f =>
            {
                f.Controls.OfType<TextBox>().Single().Text = "Comp";
                // Typing into the dialog's only TextBox and pressing AcceptButton confirms the
                // name Comp, so the solution is expected at Comp\Comp.sln.
                f.AcceptButton.PerformClick();
            });
            var lines = File.ReadAllLines(Path.Combine(folder, "Comp", "Comp.sln"));
            Assert.Equal("Microsoft Visual Studio Solution File, Format Version 11.00", lines[1]);
            Assert.Equal("# Visual Studio 2010", lines[2]);
        }

        [Fact]
        public void NewComponentKeepsExistingSolution()
        {
            var solution = Path.Combine(Directory.CreateDirectory(Path.Combine(folder, "Comp")).FullName, "Comp.sln");
            File.WriteAllText(solution, "Project");
            // Two windows appear in turn: first the name dialog, then a message titled by the
            // plugin, which Close dismisses.
            Assert.Equal("selvolin NewSolution plugin", Run("New Component (2010)", folder, f =>
            {
                f.Controls.OfType<TextBox>().Single().Text = "Comp";
                f.AcceptButton.PerformClick();
            }, f => f.Close()));
            Assert.Equal("Project", File.ReadAllText(solution));
        }

        [Fact]
        public void NewComponentCancelledCreatesNothing()
        {
            Run("New Component (2010)", folder, f =>
            {
                f.Controls.OfType<TextBox>().Single().Text = "Comp";
                f.CancelButton.PerformClick();
            });
            Assert.Empty(Directory.GetFileSystemEntries(folder));
        }

        [Fact]
        public void OpenPowershellStartsRegisteredPowershellInFolder()
        {
            // a powershell.exe that records the folder it runs in
            var ran = Path.Combine(folder, "ran");
            var work = Directory.CreateDirectory(Path.Combine(folder, "work")).FullName;
            // A shell script named powershell.exe writes its working directory to the file ran,
            // and chmod makes it runnable.
            File.WriteAllText(Path.Combine(folder, "powershell.exe"), "#!/bin/sh\npwd > " + ran);
            Process.Start("chmod", "+x " + Path.Combine(folder, "powershell.exe")).WaitForExit();
            // ApplicationBase points at the test folder, so the plugin looks for powershell.exe
            // there.
            Registry.LocalMachine.CreateSubKey("Software\\Microsoft\\PowerShell\\1\\PowerShellEngine").SetValue("ApplicationBase", folder);
            try
            {
                // A null title shows that no window opened, so the f.Close answer is never used.
                Assert.Null(Run("open Powershell", work, f => f.Close()));
                // The process runs on its own, so this loop polls for up to 50 × 100 ms, which is
                // five seconds.
                for (var i = 0; i < 50 && !File.Exists(ran); i++) Thread.Sleep(100);
                Assert.Equal(work, File.ReadAllText(ran).Trim());
            }
            finally
            {
                // Deleting the whole tree leaves no registration behind, which
                // OpenPowershellWithoutPowershellShowsError relies on.
                Registry.LocalMachine.DeleteSubKeyTree("Software\\Microsoft\\PowerShell");
            }
        }

        [Fact]
        public void OpenPowershellWithoutPowershellShowsError()
        {
            Assert.Equal("PowerShell can not execute", Run("open Powershell", folder, f => f.Close()));
        }
    }
}
