/*
 * Supplies a menu entry whose command, given a folder path, opens PowerShell there by passing the
 * path to PowerShellRunner.OpenPowerShellAt.
 */
using System;
using selvolin.plugins.interfaces;
namespace selvolin.plugins.powershell
{
	public class PowershellPlugin : IMenuEntryPlugin
	{
		public int PositionHint { get { return 10; } }	
		public string MenuDisplayText { get { return "open Powershell"; } }
		public string HelpText  { get { return "open a Powershell in this Folder"; } }
		public Action<string> Command { get { return (dir) => {PowerShellRunner.OpenPowerShellAt(dir); }; } }
	}
}
