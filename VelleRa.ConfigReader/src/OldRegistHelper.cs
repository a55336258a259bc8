/*
 * Checks whether the registry still makes a specific browser client the default handler for web
 * protocols and HTML file types, and rewrites those entries so that Internet Explorer handles them
 * again. Both the check and the restore branch on the OS major version. Version 6 and above also
 * uses the per-user UserChoice keys under UrlAssociations; lower versions rely on class-root and
 * machine entries only. The restore always runs the shared ResumeIEDefault step before the
 * version-specific steps, and every command line it writes is built from one static executable
 * path.
 */
using System;
using Microsoft.Win32;
using VelleRa.Base;

namespace VelleRa.ConfigReader
{
	/// <summary>
	/// 提供旧式默认浏览器恢复功能的帮助类。
	/// </summary>
	public static class OldRegistHelper
	{
		/// <summary>
		/// 当前是否是旧式客户端默认浏览器状态。
		/// </summary>
		public static bool IsOldClientDefaultExplorer
		{
			// Reads registry values in turn and returns false at the first one that differs from
			// the expected client, so true means every checked entry agrees.
			get
			{
				// This is the expected default verb name under each class-root shell key, compared
				// with case-sensitive string inequality.
				string value = "CNCExplorer";
				Version osVersion = Environment.OSVersion.Version;

				// A major version of 6 or higher selects the branch that also checks the per-user
				// UserChoice keys. For example, version 6.1 takes this branch and 5.1 takes the
				// else branch.
				if ( osVersion.Major >= 6 )
				{
					// Vista。
					#region 检查 Vista 中的默认浏览器。
					string pid = @"Applications\CNCExplorer.exe";
					RegistryKey key = null;

					// FTP 和 URL 默认浏览器
					key = Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\Windows\Shell\Associations\UrlAssociations\ftp\UserChoice");
					// A missing key counts as a mismatch. object.Equals tolerates a null result
					// from GetValue and is true only when the stored progid equals pid exactly.
					if ( key == null || object.Equals( key.GetValue( "progid" ), pid ) == false )
					{
						return false;
					}
					key = Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\Windows\Shell\Associations\UrlAssociations\http\UserChoice");
					if ( key == null || object.Equals( key.GetValue( "progid" ), pid ) == false )
					{
						return false;
					}
					key = Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\Windows\Shell\Associations\UrlAssociations\https\UserChoice");
					if ( key == null || object.Equals( key.GetValue( "progid" ), pid ) == false )
					{
						return false;
					}

					// HTML html mht type .URL type
					string regValue1 = RegistryHelper.GetRegValue( Registry.ClassesRoot, "htmlfile\\shell", string.Empty );
					string regValue2 = RegistryHelper.GetRegValue( Registry.ClassesRoot, "http\\shell", string.Empty );
					string regValue3 = RegistryHelper.GetRegValue( Registry.ClassesRoot, "https\\shell", string.Empty );
					string regValue4 = RegistryHelper.GetRegValue( Registry.ClassesRoot, "ftp\\shell", string.Empty );
					string regValue5 = RegistryHelper.GetRegValue( Registry.ClassesRoot, "mhtmlfile\\shell", string.Empty );
					string regValue6 = RegistryHelper.GetRegValue( Registry.ClassesRoot, "file\\shell", string.Empty );
					string regValue8 = RegistryHelper.GetRegValue( Registry.LocalMachine, @"SOFTWARE\Clients\StartMenuInternet", string.Empty );
					// The six shell defaults must match value exactly, while the start-menu entry
					// is compared case-insensitively by lowering both sides.
					if ( regValue1 != value
						|| regValue2 != value
						|| regValue3 != value
						|| regValue4 != value
						|| regValue5 != value
						|| regValue6 != value
						|| regValue8.ToLower() != "CNCExplorer.EXE".ToLower() )
					{
						return false;
					}
					#endregion

					return true;
				}
				else
				{
					#region 检查 XP 中的默认浏览器。
					// This repeats the class-root and start-menu checks without the per-user
					// UserChoice keys.
					string regValue1 = RegistryHelper.GetRegValue( Registry.ClassesRoot, "htmlfile\\shell", string.Empty );
					string regValue2 = RegistryHelper.GetRegValue( Registry.ClassesRoot, "http\\shell", string.Empty );
					string regValue3 = RegistryHelper.GetRegValue( Registry.ClassesRoot, "https\\shell", string.Empty );
					string regValue4 = RegistryHelper.GetRegValue( Registry.ClassesRoot, "ftp\\shell", string.Empty );
					string regValue5 = RegistryHelper.GetRegValue( Registry.ClassesRoot, "mhtmlfile\\shell", string.Empty );
					string regValue6 = RegistryHelper.GetRegValue( Registry.ClassesRoot, "file\\shell", string.Empty );
					string regValue7 = RegistryHelper.GetRegValue( Registry.ClassesRoot, @"InternetShortcut\shell", string.Empty );
					string regValue8 = RegistryHelper.GetRegValue( Registry.LocalMachine, @"SOFTWARE\Clients\StartMenuInternet", string.Empty );
					if ( regValue1 != value
						|| regValue2 != value
						|| regValue3 != value
						|| regValue4 != value
						|| regValue5 != value
						|| regValue6 != value
						|| regValue8.ToLower() != "CNCExplorer.EXE".ToLower() )
					{
						return false;
					}
					#endregion

					return true;
				}
			}
		}

		/// <summary>
		/// 恢复 IE 为默认浏览器。
		/// </summary>
		public static void ResumeIEAsDefault()
		{
			// The same major-version rule as IsOldClientDefaultExplorer chooses the restore path,
			// so the check and the restore stay on matching branches.
			Version osVersion = Environment.OSVersion.Version;

			if ( osVersion.Major >= 6 )
			{
				ResumeIEDefaultVista();
			}
			else
			{
				ResumeIEDefaultXP();
			}
		}

		/// <summary>
		/// Restores the class-root entries, then points the per-user ftp, http and https UserChoice
		/// progid at the HTML association name, then removes the per-user choice keys.
		/// </summary>
		private static void ResumeIEDefaultVista()
		{
			string regKeyProgId = "IE.AssocFile.HTM";

			// The class-root and machine entries are rewritten before any per-user key is touched,
			// so they stay changed even if a later per-user step throws.
			ResumeIEDefault();

			// FTP 和 URL 默认浏览器
			RegistryKey key = Registry.CurrentUser.CreateSubKey( @"Software\Microsoft\Windows\Shell\Associations\UrlAssociations\ftp\UserChoice", RegistryKeyPermissionCheck.ReadWriteSubTree );
			key.SetValue( "Progid", regKeyProgId );
			key = Registry.CurrentUser.CreateSubKey( @"Software\Microsoft\Windows\Shell\Associations\UrlAssociations\http\UserChoice", RegistryKeyPermissionCheck.ReadWriteSubTree );
			key.SetValue( "Progid", regKeyProgId );
			key = Registry.CurrentUser.CreateSubKey( @"Software\Microsoft\Windows\Shell\Associations\UrlAssociations\https\UserChoice", RegistryKeyPermissionCheck.ReadWriteSubTree );
			key.SetValue( "Progid", regKeyProgId );

			// Passing false lets DeleteSubKey ignore absent keys. Any other exception is caught
			// and logged, and the deletions after the failing one in this block are not attempted.
			try
			{
				Registry.CurrentUser.DeleteSubKey( @"Software\Microsoft\Windows\CurrentVersion\Explorer\FileExts\.htm\UserChoice", false );
				Registry.CurrentUser.DeleteSubKey( @"Software\Microsoft\Windows\CurrentVersion\Explorer\FileExts\.html\UserChoice", false );
				Registry.CurrentUser.DeleteSubKey( @"Software\Microsoft\Windows\CurrentVersion\Explorer\FileExts\.mht\UserChoice", false );
				Registry.CurrentUser.DeleteSubKey( @"Software\Microsoft\Windows\CurrentVersion\Explorer\FileExts\.mhtml\UserChoice", false );
				Registry.CurrentUser.DeleteSubKey( @"Software\Microsoft\Windows\CurrentVersion\Explorer\FileExts\.url\UserChoice", false );
				Registry.CurrentUser.DeleteSubKey( @"Software\Microsoft\Windows\Shell\Associations\UrlAssociations\ftp\UserChoice", false );
				Registry.CurrentUser.DeleteSubKey( @"Software\Microsoft\Windows\Shell\Associations\UrlAssociations\http\UserChoice", false );
				Registry.CurrentUser.DeleteSubKey( @"Software\Microsoft\Windows\Shell\Associations\UrlAssociations\https\UserChoice", false );
			}
			catch ( Exception ex )
			{
                BrinovikTrace.Error(ex.ToString());
			}
		}

		private static void ResumeIEDefaultXP()
		{
			string shellValue_Old = string.Format( "\"{0}\" \"%1\"", _iePath );

			// The shared class-root restore runs before the XP-only InternetShortcut changes.
			ResumeIEDefault();

			// url 类型默认为 IE
			RegistryKey key = Registry.ClassesRoot.CreateSubKey( @"InternetShortcut\shell" );
			// This makes opennew the default verb for internet shortcut files.
			key.SetValue( string.Empty, "opennew" );
			key = Registry.ClassesRoot.CreateSubKey( @"InternetShortcut\shell\open\command" );
			// The command hands the shortcut target (%l) to the shdocvw OpenURL entry through
			// rundll32.
			key.SetValue( string.Empty, "rundll32.exe shdocvw.dll,OpenURL %l" );

			try
			{
				// DeleteSubKeyTree throws when the tree is absent. The catch only logs, so a
				// missing verb never reaches the caller.
				Registry.ClassesRoot.DeleteSubKeyTree( @"InternetShortcut\shell\CNCExplorer" );
			}
			catch ( Exception ex )
			{
                BrinovikTrace.Error(ex.ToString());
			}
		}

		/// <summary>
		/// Writes the default verb and its open command for http, https, ftp, htmlfile, mhtmlfile
		/// and file. Protocols get "open" and file types get "opennew".
		/// </summary>
		private static void ResumeIEDefault()
		{
			string opennewValue = "opennew";
			string openValue = "open";
			// With the path in _iePath, commandValue becomes the quoted executable followed by
			// -nohome. commandValue_Old becomes the quoted executable followed by %1, and only ftp
			// uses it.
			string commandValue = string.Format( "\"{0}\" -nohome", _iePath );
			string commandValue_Old = string.Format( "\"{0}\" %1", _iePath );

			// HTML x default as IE
			RegistryKey key = Registry.ClassesRoot.CreateSubKey( @"http\shell" );
			key.SetValue( string.Empty, openValue );
			key = Registry.ClassesRoot.CreateSubKey( @"http\shell\open\command" );
			key.SetValue( string.Empty, commandValue );

			key = Registry.ClassesRoot.CreateSubKey( @"https\shell" );
			key.SetValue( string.Empty, openValue );
			key = Registry.ClassesRoot.CreateSubKey( @"https\shell\open\command" );
			key.SetValue( string.Empty, commandValue );

			key = Registry.ClassesRoot.CreateSubKey( @"ftp\shell" );
			key.SetValue( string.Empty, openValue );
			key = Registry.ClassesRoot.CreateSubKey( @"ftp\shell\open\command" );
			key.SetValue( string.Empty, commandValue_Old );

			key = Registry.ClassesRoot.CreateSubKey( @"htmlfile\shell" );
			key.SetValue( string.Empty, opennewValue );
			key = Registry.ClassesRoot.CreateSubKey( @"htmlfile\shell\open\command" );
			key.SetValue( string.Empty, commandValue );

			key = Registry.ClassesRoot.CreateSubKey( @"mhtmlfile\shell" );
			key.SetValue( string.Empty, opennewValue );
			key = Registry.ClassesRoot.CreateSubKey( @"mhtmlfile\shell\open\command" );
			key.SetValue( string.Empty, commandValue );

			key = Registry.ClassesRoot.CreateSubKey( @"file\shell" );
			key.SetValue( string.Empty, opennewValue );
			key = Registry.ClassesRoot.CreateSubKey( @"file\shell\open\command" );
			key.SetValue( string.Empty, commandValue );

			// .url 类型默认为 IE
			key = Registry.LocalMachine.CreateSubKey( @"SOFTWARE\Classes\.url" );
			// Maps the .url extension to the InternetShortcut class under the machine's class
			// registration.
			key.SetValue( string.Empty, "InternetShortcut" );

			// 使用本地计算机注册表表示为默认浏览器
			key = Registry.LocalMachine.CreateSubKey( @"SOFTWARE\Clients\StartMenuInternet" );
			// This is the same start-menu value that IsOldClientDefaultExplorer compares
			// case-insensitively.
			key.SetValue( string.Empty, "IEXPLORE.EXE" );

			/* 以下是扩展类型 删除 */
			try
			{
				// Each DeleteSubKeyTree call throws when its key is absent, so the first missing
				// tree skips the remaining deletions. The exception is only logged.
				Registry.ClassesRoot.DeleteSubKeyTree( @"CNCExplorerURL" );
				Registry.ClassesRoot.DeleteSubKeyTree( @"http\shell\CNCExplorer" );
				Registry.ClassesRoot.DeleteSubKeyTree( @"https\shell\CNCExplorer" );
				Registry.ClassesRoot.DeleteSubKeyTree( @"ftp\shell\CNCExplorer" );
				Registry.ClassesRoot.DeleteSubKeyTree( @"htmlfile\shell\CNCExplorer" );
				Registry.ClassesRoot.DeleteSubKeyTree( @"mhtmlfile\shell\CNCExplorer" );
				Registry.ClassesRoot.DeleteSubKeyTree( @"file\shell\CNCExplorer" );
			}
			catch ( Exception ex )
			{
                BrinovikTrace.Error(ex.ToString());
			}
		}

		/// <summary>
		/// Every command line written by the restore methods is formatted from this single path.
		/// </summary>
		private static string _iePath = @"C:\Program Files\Internet Explorer\iexplore.exe";
	}
}
