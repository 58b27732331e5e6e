/*
 * Runs the built launcher as a separate Mono process in a fresh temporary folder. The folder holds
 * the launcher's build without its Player files, plus whatever each test lays out, and the test
 * checks the launcher's standard output and exit code. When a test expects a message box,
 * RunLauncher polls visible X windows through xdotool and presses Return in the one whose title
 * matches. Afterwards it asserts that a box was answered exactly when one was expected. LANG and
 * LC_ALL set the locale, from which the launcher picks its language.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Xunit;

namespace VGPlayerStarter.Tests
{
	// Each test starts the built launcher under Mono in a folder of its own, as a user does.
	public class LauncherTests
	{
		[Fact]
		public void StartsPlayerBesideLauncher()
		{
			int nExitCode;
			// The copied Player prints its own path, so that line in the output shows the launcher
			// started it.
			string szOutput = RunLauncher(szDir => File.Copy(s_szPlayer, Path.Combine(szDir, "Player.exe")), "en_US.UTF-8", null, out nExitCode);
			Assert.Contains("Player started: ", szOutput);
			Assert.Equal(0, nExitCode);
		}

		[Fact]
		public void PlayerFolderWins()
		{
			int nExitCode;
			string szOutput = RunLauncher(szDir =>
			{
				Directory.CreateDirectory(Path.Combine(szDir, "Player"));
				File.Copy(s_szPlayer, Path.Combine(szDir, "Player", "Player.exe"));
				File.Copy(s_szPlayer, Path.Combine(szDir, "Player.exe"));
			}, "en_US.UTF-8", null, out nExitCode);
			// With a Player subfolder and a Player.exe beside the launcher, the printed path must
			// end in Player/Player.exe, proving the subfolder copy was started.
			Assert.Matches(@"Player started: .*[\\/]Player[\\/]Player\.exe", szOutput);
			Assert.Equal(0, nExitCode);
		}

		[Fact]
		public void MissingPlayerShowsJapaneseBox()
		{
			int nExitCode;
			// No player is laid out, so a box titled with the Japanese project name must appear,
			// showing that the ja locale chose the Japanese set.
			RunLauncher(szDir => { }, "ja_JP.UTF-8", "プレーヤー起動ツール", out nExitCode);
			Assert.Equal(0, nExitCode);
		}

		[Fact]
		public void FailedStartShowsBox()
		{
			int nExitCode;
			// Player.exe here is plain text, so starting it fails and the launcher must show its
			// English-titled box instead.
			string szOutput = RunLauncher(szDir => File.WriteAllText(Path.Combine(szDir, "Player.exe"), "not a program"), "en_US.UTF-8", "Player Starter", out nExitCode);
			Assert.DoesNotContain("Player started: ", szOutput);
			Assert.Equal(0, nExitCode);
		}

		// Lays out a copy of the launcher's build, runs it, and answers the box named szBoxTitle, which
		// must appear; without a title no box may hold the launcher up.
		private static string RunLauncher(Action<string> pLayOut, string szLanguage, string szBoxTitle, out int nExitCode)
		{
			string szDir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(szDir);
			foreach(string szFile in Directory.GetFiles(s_szLauncherFolder))
			{
				// Build files starting with "Player" are left out so each test alone decides which
				// player, if any, is present.
				if(!Path.GetFileName(szFile).StartsWith("Player"))
				{
					File.Copy(szFile, Path.Combine(szDir, Path.GetFileName(szFile)));
				}
			}
			pLayOut(szDir);
			Func<string, string> pXdotool = szArguments =>
			{
				ProcessStartInfo pInfo = new ProcessStartInfo("xdotool", szArguments) { UseShellExecute = false, RedirectStandardOutput = true, StandardOutputEncoding = Encoding.UTF8 };
				using(Process pXdo = Process.Start(pInfo))
				{
					return pXdo.StandardOutput.ReadToEnd().Trim();
				}
			};
			ProcessStartInfo pStartInfo = new ProcessStartInfo("mono", "VGPlayerStarter.exe") { WorkingDirectory = szDir, UseShellExecute = false, RedirectStandardOutput = true };
			pStartInfo.EnvironmentVariables["MONO_IOMAP"] = "all";
			pStartInfo.EnvironmentVariables["LANG"] = szLanguage;
			pStartInfo.EnvironmentVariables["LC_ALL"] = szLanguage;
			bool bBoxAnswered = false;
			using(Process pProcess = Process.Start(pStartInfo))
			{
				Task<string> pOutput = pProcess.StandardOutput.ReadToEndAsync();
				DateTime tEnd = DateTime.Now.AddSeconds(30);
				// Polls every 200 ms for up to 30 seconds and stops once the box is answered or
				// the launcher exits; it is skipped entirely when no box is expected.
				while(szBoxTitle != null && !bBoxAnswered && !pProcess.HasExited && DateTime.Now < tEnd)
				{
					foreach(string szWindow in pXdotool("search --onlyvisible --name .").Split('\n'))
					{
						// Empty search output splits into one empty id, which is skipped.
						if(szWindow != "" && pXdotool("getwindowname " + szWindow) == szBoxTitle)
						{
							pXdotool("key --window " + szWindow + " Return");
							bBoxAnswered = true;
						}
					}
					Thread.Sleep(200);
				}
				// A launcher still running after 30 seconds, for example one held by an unanswered
				// box, is killed so the test cannot hang.
				if(!pProcess.WaitForExit(30000))
				{
					pProcess.Kill();
					pProcess.WaitForExit();
				}
				nExitCode = pProcess.ExitCode;
				pOutput.Wait(30000);
				Directory.Delete(szDir, true);
				// This is checked only after the folder is deleted, so a failing assertion still
				// leaves no temporary folder behind.
				Assert.Equal(szBoxTitle != null, bBoxAnswered);
				return pOutput.Result;
			}
		}

		private static readonly string s_szPlayer = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Player.exe");
		// The launcher's own output folder, built beside this one in the same configuration.
		private static readonly string s_szLauncherFolder = AppDomain.CurrentDomain.BaseDirectory.Replace(Path.Combine("tests", "bin"), Path.Combine("src", "bin"));
	}
}
