/*
 * Restores the per-connection system proxy settings that were saved before a local debugging proxy
 * took them over, reading both the saved and the proxy's own settings from a JSON info file. Main
 * picks that file from the first argument or from one of two fixed folders under the user profile,
 * then skips the reset if the proxy still answers HTTP. Otherwise it runs the reset under a lock
 * that the SIGTERM and SIGINT handlers also take, with a 30-second limit. Results are written to
 * the console and, if it already exists, a cleanup log file.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using Telerik.NetworkConnections;
using Telerik.NetworkConnections.Linux;
using Telerik.NetworkConnections.Mac;
using Telerik.NetworkConnections.Windows;

namespace CleanUp
{
	class Program
	{
		/// <summary>
		/// Upper bound Main waits for the reset task before logging a timeout and returning.
		/// </summary>
		private const int ResetTimeoutInSecs = 30;
		/// <summary>
		/// Held by Main for the whole reset; the exit and Ctrl+C handlers lock it too, so a signal
		/// arriving mid-reset blocks until Main releases it.
		/// </summary>
		private static object finishCleanUpLock = new object();

		private const string dotFolder = ".fiddler";
		private const string unmanagedResourcesFolder = "UnmanagedResources";
		private const string systemProxyFile = "system-proxy-info.json";
		private static string userFolder = Environment.GetFolderPath(Environment.SpecialFolder.UserProfile);
		
		private static string logFile;

		public static void Main(string[] args)
		{
			string pathToSystemProxyInfo = string.Empty;
			bool isPublished = true;
			
			// An explicit path marks a non-published run: the proxy liveness check is skipped and
			// logFile stays null, so output goes to the console only.
			if (args.Length > 0)
			{
				pathToSystemProxyInfo = args[0];
				isPublished = false;
			}
			else if (File.Exists(Path.Combine(userFolder, dotFolder, unmanagedResourcesFolder, systemProxyFile)))
			{
				pathToSystemProxyInfo = Path.Combine(userFolder, dotFolder, unmanagedResourcesFolder, systemProxyFile);
				logFile = GetLogsFilePath("Fiddler Everywhere");
			}
			else if (File.Exists(Path.Combine(userFolder, dotFolder, $"{unmanagedResourcesFolder}-dev", systemProxyFile)))
			{
				pathToSystemProxyInfo = Path.Combine(userFolder, dotFolder, $"{unmanagedResourcesFolder}-dev", systemProxyFile);
				logFile = GetLogsFilePath("Electron");
			}
			else
			{
				logFile = GetLogsFilePath("Fiddler Everywhere");
			}

			// Only reached when neither folder holds the file; exit code 10 marks that case.
			if (string.IsNullOrWhiteSpace(pathToSystemProxyInfo))
			{
				Log("System proxy info file does not exist!");
				Environment.ExitCode = 10;
				return;
			}

			// A proxy that still responds means the settings are still in use and must not be
			// reverted, so the process exits with 0.
			if (isPublished && ProxyIsRunning(pathToSystemProxyInfo))
			{
				Log("Fiddler proxy is running. Do not reset proxy!");
				Environment.ExitCode = 0;
				return;
			}
			
			lock (finishCleanUpLock)
			{
				//intentionally placed here to avoid launching multiple subprocesses while trying to track SIGTERM and SIGINT!
				EnsureGracefulShutdown();
				Log("Start resetting the Proxy!");

				Task task = Task.Run(() => { ResetSystemProxySettings(pathToSystemProxyInfo); });
				// On timeout the lock is released and Main returns, leaving the exit code as set
				// so far.
				if (!task.Wait(TimeSpan.FromSeconds(ResetTimeoutInSecs)))
				{
					Log("System proxy reset timeout!");
				}
			}
		}
		
		/// <summary>
		/// Returns true only when the info file parses, names a proxy host, and a GET to that host
		/// and port returns a success status. Any exception, including a non-2xx reply, counts as
		/// not running.
		/// </summary>
		private static bool ProxyIsRunning(string pathToSystemProxyInfo)
		{
			if (!string.IsNullOrEmpty(pathToSystemProxyInfo) && File.Exists(pathToSystemProxyInfo))
			{
				// Passes false so the file contents are not logged twice.
				var sysProxyInfo = ReadPersistedSystemProxyInfo(pathToSystemProxyInfo, false);
				if (sysProxyInfo == null)
				{
					Log("Unable to read system proxy settings.");
					return false;
				}

				if (!string.IsNullOrEmpty(sysProxyInfo.FiddlerSettings.HttpProxyHost))
				{
					var proxyEndpoint =
						$"http://{sysProxyInfo.FiddlerSettings.HttpProxyHost}:{sysProxyInfo.FiddlerSettings.HttpProxyPort}";
					try
					{
						Log($"querying status of proxy: {proxyEndpoint}");

						// Wait() blocks until the request finishes; its exception surfaces here
						// and is caught below.
						Task.Run(async () =>
						{
                            using HttpClient client = new();

                            var response = await client.GetAsync(proxyEndpoint);
                            response.EnsureSuccessStatusCode();
						}).Wait();

						Log("Proxy is running");
						return true;
					}
					catch
					{
						Log("Proxy is not running");
					}
				}
			}
			else
			{
				Log("Proxy info file not found");
			}

			return false;
		}

		/// <summary>
		/// Each call adds another pair of handlers, so Main calls it once, inside the lock.
		/// </summary>
		public static void EnsureGracefulShutdown()
		{
			AppDomain.CurrentDomain.ProcessExit += (_, _) =>
			{
				//SIGTERM
				Log("SIGTERM received");
				lock (finishCleanUpLock)
				{
					Log("Releasing SIGTERM");
				}
			};

			Console.CancelKeyPress += (_, ea) =>
			{
				//SIGINT
				Log("SIGINT (Ctrl+C) received");
				lock (finishCleanUpLock)
				{
					Log("Releasing SIGNINIT");
				}
			};
		}

		/// <summary>
		/// Sets the exit code to 0 on success, 20 if reading or setup throws. A failure on one
		/// connection is logged and the loop moves on to the next.
		/// </summary>
		public static void ResetSystemProxySettings(string pathToSystemProxyInfo)
		{
			try
			{
				var networkConnectionManager =
					new NetworkConnectionsManager(GetCrossPlatformNetworkDetectors());
				if (!File.Exists(pathToSystemProxyInfo))
				{
					Log("No system proxy info file.");
					Environment.ExitCode = 0;
					return;
				}

				Log("Found a persisted system proxy info file, check if there's something to reset!");
				var sysProxyInfo = ReadPersistedSystemProxyInfo(pathToSystemProxyInfo);

				Log($"The file contains info for '{sysProxyInfo?.SystemSettingsBeforeFiddler?.Length}' connections!");

				// If the file could not be parsed, sysProxyInfo is null and this enumeration
				// throws, which the outer catch turns into exit code 20.
				foreach (var connectionState in sysProxyInfo?.SystemSettingsBeforeFiddler)
				{
					var connectionFullName =
						new NetworkConnectionFullName(connectionState.ConnectionNamespace, connectionState.ConnectionName);
					var systemProxySettings = connectionState.ProxySettings;
					try
					{
						var currentConnectionProxySetting =
							networkConnectionManager.GetCurrentProxySettingsForConnection(connectionFullName);

						// Ignore connection if it's no longer using the "leaked" Fiddler proxy settings.
						if (currentConnectionProxySetting == sysProxyInfo.FiddlerSettings)
						{
							networkConnectionManager.SetProxySettingsForConnections(systemProxySettings,
								new[] { connectionFullName });
						}
						else
						{
							Log($"Ignoring the '{connectionFullName}' connection as it's no longer using the leaked Fiddler settings! Current settings '{JsonConvert.SerializeObject(currentConnectionProxySetting)}', Fiddler Settings: '{JsonConvert.SerializeObject(sysProxyInfo.FiddlerSettings)}'");
						}
					}
					catch (Exception ex)
					{
						Log("Unable to reset proxy settings. Error: " + ex.ToString());
					}
				}

				Log("System proxy reset done, removing the info file!");
				// Deleted even if some connections failed, so a later run will report that no info
				// file exists.
				File.Delete(pathToSystemProxyInfo);

				Log("Exiting the process!");

				Environment.ExitCode = 0;
			}
			catch (Exception ex)
			{
				Log("Resetting failed with error: " + ex.Message + "!");
				Environment.ExitCode = 20;
			}
		}

		/// <summary>
		/// Returns null when the file cannot be read or the JSON cannot be deserialized; the error
		/// is logged either way.
		/// </summary>
		private static SystemProxyInfo ReadPersistedSystemProxyInfo(string pathToSystemProxyInfo, bool log = true)
		{
			SystemProxyInfo sysProxyInfo = null;
			try
			{
				var fileContent = File.ReadAllText(pathToSystemProxyInfo);
				if (log)
				{
					Log(fileContent);
				}

				sysProxyInfo = JsonConvert.DeserializeObject<SystemProxyInfo>(fileContent);
			}
			catch (Exception ex)
			{
				Log($"Invalid persisted system proxy info: {ex.Message}!");
			}

			return sysProxyInfo;
		}

		/// <summary>
		/// Windows gets two detectors, macOS and Linux one each; any other OS gets an empty list.
		/// </summary>
		private static IEnumerable<INetworkConnectionsDetector>
			GetCrossPlatformNetworkDetectors()
		{
			List<INetworkConnectionsDetector> detectors =
				new List<INetworkConnectionsDetector>();
			if (RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
			{
				detectors.Add(new WinINetNetworkConnectionsDetector());
				detectors.Add(new RasNetworkConnectionsDetector());
			}
			else if (RuntimeInformation.IsOSPlatform(OSPlatform.OSX))
			{
				detectors.Add(new MacNetworkConnectionsDetector());
			}
			else if (RuntimeInformation.IsOSPlatform(OSPlatform.Linux))
			{
				detectors.Add(new LinuxNetworkConnectionsDetector());
			}

			return detectors;
		}

		private static void Log(string msg)
		{
			Console.WriteLine(msg);

			// logFile is null or empty when no existing log file was found, so only the console
			// receives the message.
			if (!string.IsNullOrEmpty(logFile))
			{
				File.AppendAllText(logFile, FormatLogMessage(msg));
			}
		}
		
		/// <summary>
		/// Returns an empty string unless the log file already exists at the platform path, so this
		/// process never creates one.
		/// </summary>
		private static string GetLogsFilePath(string appName)
		{
			string logPath = string.Empty;

			if (RuntimeInformation.IsOSPlatform(OSPlatform.Windows) || RuntimeInformation.IsOSPlatform(OSPlatform.Linux))
			{
				logPath = Path.Combine(
					Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
					appName,
					"Logs",
					"cleanup.log");
			}
			else if (RuntimeInformation.IsOSPlatform(OSPlatform.OSX))
			{
				logPath = Path.Combine(
					Environment.GetFolderPath(Environment.SpecialFolder.UserProfile),
					"Library",
					"Application Support",
					appName,
					"Logs",
					"cleanup.log");
			}
				
			if (string.IsNullOrEmpty(logPath) || !File.Exists(logPath))
			{
				logPath = string.Empty;
			}

			return logPath;
		}

		private static string FormatLogMessage(string message)
		{
			DateTime dateTime = DateTime.Now;
			// Local time with a colon before the milliseconds, e.g. 14:03:07:042.
			string formattedDateTime = dateTime.ToString("yyyy-MM-dd HH:mm:ss:fff");

			return $"[{formattedDateTime}] [Information] [Cleanup Process] [.net process] {message ?? string.Empty}{Environment.NewLine}"; 
		}
	}
}
