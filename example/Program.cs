using System;
using System.IO;
using System.Linq;
using System.Reflection;
using selvolin.plugins.interfaces;

namespace selvolin.example
{
    /// <summary>
    /// Does the selvolin host's part: loads the plugins built beside it, lists their menu or runs one entry on a folder.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// Creates every plugin found in the plugin assemblies in <paramref name="directory"/>, ordered by PositionHint.
        /// </summary>
        public static IMenuEntryPlugin[] LoadPlugins(string directory)
        {
            // Only files named selvolin.plugins.*.dll are scanned. Interfaces and abstract types
            // are skipped. Each type found needs a public parameterless constructor, or
            // CreateInstance throws. OrderBy is stable, so entries with equal PositionHint keep
            // the order they were loaded in.
            return Directory.GetFiles(directory, "selvolin.plugins.*.dll")
                .SelectMany(file => Assembly.LoadFrom(file).GetExportedTypes())
                .Where(type => typeof(IMenuEntryPlugin).IsAssignableFrom(type) && !type.IsAbstract)
                .Select(type => (IMenuEntryPlugin)Activator.CreateInstance(type))
                .OrderBy(plugin => plugin.PositionHint)
                .ToArray();
        }

        /// <summary>
        /// example.exe folder: prints the menu; example.exe folder "entry": runs that entry's Command on the folder.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            // The plugins are looked for in the folder the host runs from.
            var plugins = LoadPlugins(AppDomain.CurrentDomain.BaseDirectory);
            // With only the folder, the menu is printed. Otherwise args[1] must match exactly one
            // MenuDisplayText, or Single throws.
            if (args.Length == 1)
                foreach (var plugin in plugins)
                    Console.WriteLine("{0} {1}: {2}", plugin.PositionHint, plugin.MenuDisplayText, plugin.HelpText);
            else
                plugins.Single(plugin => plugin.MenuDisplayText == args[1]).Command(args[0]);
        }
    }
}
