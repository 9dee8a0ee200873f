/*
 * Each test gets its own temporary home folder, removed in Dispose, and every run of the process
 * is pointed at it through HOME and NETWORK_CONNECTIONS_FILE, so a run sees only what its test
 * wrote. Prepare writes the connections file with a Linux namespace and one or more
 * system-proxy-info files describing the leak; Run launches the process and returns its exit code
 * and standard output; Connections and the log files are then read to see what it restored and
 * reported. The exit codes checked are 0 after handling a file, 10 when none is found and 20 when
 * the file can't be used.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Telerik.NetworkConnections;
using Xunit;

// Runs the built CleanUp as its own process, in a fresh home folder with the stand-in's file.
public class CleanUpTests : IDisposable
{
    /// <summary>
    /// The settings every listed connection had before the leak; a restored connection must equal
    /// this value.
    /// </summary>
    private static readonly ProxySettings Before = new() { HttpProxyHost = "old-proxy", HttpProxyPort = 80 };
    /// <summary>
    /// A connection already moved to this after the leak must keep it, since it no longer holds the
    /// leaked proxy.
    /// </summary>
    private static readonly ProxySettings Changed = new() { HttpProxyHost = "corp-proxy", HttpProxyPort = 3128 };

    /// <summary>
    /// xUnit builds a new instance for each test, so each test gets a folder of its own.
    /// </summary>
    private readonly string home = Directory.CreateTempSubdirectory("cleanup-").FullName;

    public void Dispose() => Directory.Delete(home, true);

    private string ConnectionsFile => Path.Combine(home, "connections.json");

    [Fact]
    public void ResetFromArgumentRestoresOnlyLeakedConnectionsAndDeletesTheFile()
    {
        // The file is passed as the argument, so the process uses this path instead of searching
        // under the home folder.
        var info = Prepare(1, Path.Combine(home, "info.json"));

        var (exitCode, output) = Run(info);

        Assert.Equal(0, exitCode);
        Assert.False(File.Exists(info));
        // eth0 still held the leaked proxy and is restored; wlan0 had moved on and stays Changed;
        // gone0 is missing from the connections file, which is reported in the output rather than
        // failing the run.
        Assert.Equal(Before, Connections()["eth0"]);
        Assert.Equal(Changed, Connections()["wlan0"]);
        Assert.Contains("Ignoring the 'Linux/wlan0' connection", output);
        Assert.Contains("'gone0' was not present", output);
    }

    [Fact]
    public void WithoutArgumentWaitsWhileTheProxyAnswersThenResetsFromEachFolderInTurn()
    {
        // Port 0 lets the OS choose a free port, and the leaked settings record that port, so the
        // process finds something answering at the leaked proxy address.
        var proxy = new TcpListener(IPAddress.Loopback, 0);
        proxy.Start();
        // The info files sit in two different folders; the asserts below show that each run
        // handles one file, this folder first, and that each folder's outcome goes to its own app
        // log.
        var first = Path.Combine(home, ".fiddler", "UnmanagedResources", "system-proxy-info.json");
        var dev = Path.Combine(home, ".fiddler", "UnmanagedResources-dev", "system-proxy-info.json");
        Prepare(((IPEndPoint)proxy.LocalEndpoint).Port, first, dev);
        var log = CreateLog("Fiddler Everywhere");
        var devLog = CreateLog("Electron");
        // Answers a single request in the background, so only the first run sees a live proxy.
        Task.Run(() => AnswerOnce(proxy));

        // With the proxy answering, the run still exits 0 but keeps the file and eth0's leaked
        // settings and logs that the proxy is running.
        Assert.Equal(0, Run().ExitCode);
        Assert.True(File.Exists(first));
        Assert.NotEqual(Before, Connections()["eth0"]);
        Assert.Contains("[Cleanup Process] [.net process] Proxy is running", File.ReadAllText(log));

        proxy.Stop();
        // Once the listener is stopped, this run resets from the UnmanagedResources file only,
        // deletes it and logs to the Fiddler Everywhere log, leaving the -dev file for the next
        // run.
        Assert.Equal(0, Run().ExitCode);
        Assert.False(File.Exists(first));
        Assert.True(File.Exists(dev));
        Assert.Equal(Before, Connections()["eth0"]);
        Assert.Contains("System proxy reset done", File.ReadAllText(log));

        // Only the -dev file is left, and its result goes to the Electron log.
        Assert.Equal(0, Run().ExitCode);
        Assert.False(File.Exists(dev));
        Assert.Contains("System proxy reset done", File.ReadAllText(devLog));
    }

    [Fact]
    public void NoFileInAnyPlaceExitsWith10()
    {
        // Nothing was written to the home folder and no argument is given, so no info file exists
        // anywhere.
        Assert.Equal(10, Run().ExitCode);
    }

    /// <summary>
    /// Both non-JSON text and JSON without SystemSettingsBeforeFiddler must give exit code 20 and
    /// leave the file in place.
    /// </summary>
    [Theory]
    [InlineData("not json")]
    [InlineData("{ \"FiddlerSettings\": { \"HttpProxyHost\": \"127.0.0.1\", \"HttpProxyPort\": 1 } }")]
    public void UnreadableFileExitsWith20AndStays(string content)
    {
        var info = Path.Combine(home, "info.json");
        File.WriteAllText(info, content);

        Assert.Equal(20, Run(info).ExitCode);
        Assert.True(File.Exists(info));
    }

    // Leaves eth0 on the leaked proxy 127.0.0.1:port, wlan0 changed since, and lists gone0 too.
    private string Prepare(int port, params string[] infoFiles)
    {
        var leaked = new ProxySettings { HttpProxyHost = "127.0.0.1", HttpProxyPort = port };
        // The anonymous object's property names become the JSON keys, producing the
        // namespace-to-connection layout that the connections file uses.
        Write(ConnectionsFile, new { Linux = new { eth0 = leaked, wlan0 = Changed } });
        foreach (var info in infoFiles)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(info));
            // Every info file gets the same content: the leaked settings, plus all three
            // connections with Before as their old settings.
            Write(info, new
            {
                FiddlerSettings = leaked,
                SystemSettingsBeforeFiddler = new[] { "eth0", "wlan0", "gone0" }
                    .Select(name => new { ConnectionNamespace = "Linux", ConnectionName = name, ProxySettings = Before }),
            });
        }

        // Callers must pass at least one path, or this index throws.
        return infoFiles[0];
    }

    private static void Write(string path, object value) => File.WriteAllText(path, JsonConvert.SerializeObject(value));

    /// <summary>
    /// Reads the file again on each call, so it reflects what the last process run wrote.
    /// </summary>
    private Dictionary<string, ProxySettings> Connections() =>
        JsonConvert.DeserializeObject<Dictionary<string, Dictionary<string, ProxySettings>>>(
            File.ReadAllText(ConnectionsFile))["Linux"];

    private string CreateLog(string appName)
    {
        // With HOME pointed at the temp folder, the process writes each app's cleanup log under
        // this .config path, where the test reads it.
        var log = Path.Combine(home, ".config", appName, "Logs", "cleanup.log");
        Directory.CreateDirectory(Path.GetDirectoryName(log));
        File.WriteAllText(log, "");
        return log;
    }

    private static void AnswerOnce(TcpListener proxy)
    {
        using var client = proxy.AcceptTcpClient();
        using var stream = client.GetStream();
        var reader = new StreamReader(stream);
        // Reads lines until the blank line that ends the request headers, or until the stream
        // ends, then sends an empty 200 and closes.
        while (!string.IsNullOrEmpty(reader.ReadLine()))
        {
        }

        stream.Write("HTTP/1.1 200 OK\r\nContent-Length: 0\r\nConnection: close\r\n\r\n"u8);
    }

    private (int ExitCode, string Output) Run(params string[] args)
    {
        var start = new ProcessStartInfo("dotnet") { RedirectStandardOutput = true };
        // CleanUp.dll is expected next to the test assembly and is started through dotnet.
        start.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "CleanUp.dll"));
        foreach (var arg in args)
        {
            start.ArgumentList.Add(arg);
        }

        start.Environment["HOME"] = home;
        start.Environment["NETWORK_CONNECTIONS_FILE"] = ConnectionsFile;
        // Removing XDG_CONFIG_HOME keeps an inherited value from moving config paths away from the
        // temp home.
        start.Environment.Remove("XDG_CONFIG_HOME");
        using var process = Process.Start(start);
        // Stdout is read to the end before WaitForExit, so the child cannot stall on a full output
        // pipe.
        var output = process.StandardOutput.ReadToEnd();
        process.WaitForExit();
        return (process.ExitCode, output);
    }
}
