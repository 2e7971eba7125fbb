/*
 * Starts an executable under the token of the process that owns the shell window, not this
 * process's own token. The chain runs shell window, its process id, a process handle, that
 * process's token, a duplicated primary token, and then CreateProcessWithTokenW with this
 * process's environment block. Each handle is closed once the next step has what it needs, and any
 * failed step returns false. FindApp only reports whether the path exists as a file.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;

namespace RenraTra
{
	/// <summary>
	/// 通常ユーザーよりアプリケーションを起動するクラス
	/// </summary>
	class AppLaunch
	{
		/// <summary>
		/// Asks for whatever access the caller can be granted; it is used for the process handle,
		/// its token and the duplicate.
		/// </summary>
		private const uint MAXIMUM_ALLOWED = 0x02000000;

		/// <summary>
		/// 通常ユーザーよりアプリケーションを起動する
		/// </summary>
		/// <param name="fileFullPath">起動するアプリケーションのファイルパス</param>
		/// <returns>true:成功、false:失敗</returns>
		public static bool LaunchAsNormalUser(string fileFullPath)
		{
			// アプリケーションを起動するシェルプロセスを取得
			IntPtr hShellWnd = Win32Api.GetShellWindow();
			// GetShellWindow returns zero when there is no shell window, leaving no process whose
			// token could be borrowed.
			if (IntPtr.Zero == hShellWnd)
			{
				return false;
			}

			// シェルプロセスのプロセスIDを取得
			uint ulShellProcessId = 0;
			Win32Api.GetWindowThreadProcessId(hShellWnd, out ulShellProcessId);

			// プロセスIDよりハンドルを取得
			IntPtr hShellProcess = Win32Api.OpenProcess(
				MAXIMUM_ALLOWED,
				false,
				ulShellProcessId);

			if (IntPtr.Zero == hShellProcess)
			{
				return false;
			}

			// プロセスハンドルからプロセスのアクセストークンを取得
			IntPtr hShellProcessToken = IntPtr.Zero;
			bool bRet = Win32Api.OpenProcessToken(
				hShellProcess,
				MAXIMUM_ALLOWED,
				out hShellProcessToken);

			// The process handle is only needed to open the token, so it is closed before bRet is
			// checked.
			Win32Api.CloseHandle(hShellProcess);

			if (!bRet)
			{
				return false;
			}

			// アクセストークンを複製
			IntPtr hPrimaryToken = IntPtr.Zero;
			bRet = Win32Api.DuplicateTokenEx(
				hShellProcessToken,
				MAXIMUM_ALLOWED,
				IntPtr.Zero,
				Win32Api.SECURITY_IMPERSONATION_LEVEL.SecurityDelegation,
				Win32Api.TOKEN_TYPE.TokenPrimary,
				out hPrimaryToken);

			Win32Api.CloseHandle(hShellProcessToken);

			if (!bRet)
			{
				return false;
			}

			// 環境変数をコピー
			IntPtr hEnvironment = Win32Api.GetEnvironmentStringsW();

			// プロセスを起動
			var siStartupInfo = new Win32Api.STARTUPINFOW();
			// cb must carry the structure's marshalled size.
			siStartupInfo.cb = Marshal.SizeOf(siStartupInfo);

			var piProcessInfo = new Win32Api.PROCESS_INFORMATION();

			// The path goes in as the application name with a null command line.
			// CREATE_UNICODE_ENVIRONMENT matches the wide-character block returned by
			// GetEnvironmentStringsW.
			bRet = Win32Api.CreateProcessWithTokenW(
				hPrimaryToken,
				0,
				fileFullPath,
				null,
				Win32Api.CREATE_UNICODE_ENVIRONMENT,
				hEnvironment,
				null,
				ref siStartupInfo,
				out piProcessInfo);

			// The environment block is freed whether or not the process started.
			if (IntPtr.Zero != hEnvironment)
			{
				Win32Api.FreeEnvironmentStringsW(hEnvironment);
			}

			Win32Api.CloseHandle(hPrimaryToken);

			if (!bRet)
			{
				return false;
			}

			// ハンドルを破棄
			Win32Api.CloseHandle(piProcessInfo.hProcess);
			Win32Api.CloseHandle(piProcessInfo.hThread);

			return true;
		}

		/// <summary>
		/// 指定したファイルが存在するかを判定する
		/// </summary>
		public static bool FindApp(string filePath)
		{
			if (File.Exists(filePath))
			{
				return true;
			}
			return false;
		}
	}
}
