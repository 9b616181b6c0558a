/*
 * Finds the PowerShell install folder in the machine registry and launches powershell.exe from it
 * in the requested directory, or shows an error dialog if the registry key is absent.
 */
using System.Diagnostics;
using System.IO;
using Microsoft.Win32;

using System.Windows.Forms;
namespace selvolin.plugins.powershell
{
	public static class PowerShellRunner
	{
		/// <summary>
		/// Opens a powershell at a given dir.
		/// If no PowerShell can be found an error message is shown.
		/// </summary>		
		public static void OpenPowerShellAt(string dir)
		{
			RegistryKey Hklm = Registry.LocalMachine;
			RegistryKey Reg = Hklm.OpenSubKey("Software\\Microsoft\\PowerShell\\1\\PowerShellEngine");
			
			// A null key means the engine subkey is missing, so nothing is started.
			if(Reg == null)
			{
				MessageBox.Show("PowerShell-Installation could not be found...\nIf you feel this is a mistake please file a bug report.", "PowerShell can not execute", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				return;
			}
			var path = (string)Reg.GetValue("ApplicationBase");
			var fullPath = Path.Combine(path, "powershell.exe");
			// Shell execute with a visible window gives the user an interactive console rooted at
			// dir.
			var procInfo = new ProcessStartInfo()
			{
				FileName = fullPath,
				CreateNoWindow = false,
				UseShellExecute = true,
				WorkingDirectory = dir
			};
			
			var process = new Process()
			{
				StartInfo = procInfo
			};
			
			// The method returns right after launching, without waiting for the process.
			process.Start();
			
		}
		
	}
}
