using System.Diagnostics;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace MINOVO.Tests;

/// <summary>
/// The app started afresh in the phone stand-in, in a process of its own (MAUI's statics are
/// process-wide), driven by the phone's commands as a user types them.
/// </summary>
sealed class PhoneSession : IDisposable
{
    /// <summary>A probe address that never answers, so the app starts offline.</summary>
    public const string Offline = "http://offline.invalid";

    readonly Process process;

    public string DataFolder { get; }
    public string Screen { get; private set; }

    public PhoneSession(string dataFolder = null, string server = Offline)
    {
        DataFolder = dataFolder ?? Directory.CreateTempSubdirectory("minovo-phone-").FullName;
        var start = new ProcessStartInfo("dotnet")
        {
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
            StandardOutputEncoding = System.Text.Encoding.UTF8,
        };
        start.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "Phone.dll"));
        start.ArgumentList.Add("--data");
        start.ArgumentList.Add(DataFolder);
        start.Environment["MINOVO_DAILY_SERVICE_URL"] = server;
        start.Environment["MINOVO_CONNECTIVITY_PROBE_URL"] = server + "/generate_204";
        process = Process.Start(start);
        Screen = ReadScreen();
    }

    /// <summary>Types one command and returns what the phone shows after it.</summary>
    public string Do(string command)
    {
        process.StandardInput.WriteLine(command);
        return Screen = ReadScreen();
    }

    /// <summary>
    /// The number of the first line holding this text, or of the numbered element around it.
    /// </summary>
    public string Number(string text)
    {
        var lines = Screen.Split('\n');
        var at = Array.FindIndex(lines, l => l.Contains(text));
        var indent = int.MaxValue;
        for (var i = at; i >= 0; i--)
        {
            var line = lines[i].TrimStart();
            var depth = lines[i].Length - line.Length;
            if (line.StartsWith('[') && char.IsDigit(line[1]) && (i == at || depth < indent))
                return line.Substring(1, line.IndexOf(']') - 1);
            indent = Math.Min(indent, depth);
        }
        throw new InvalidOperationException($"nothing to use at \"{text}\"");
    }

    public string Tap(string text) => Do("tap " + Number(text));

    string ReadScreen()
    {
        var read = Task.Run(() =>
        {
            var lines = new List<string>();
            for (var line = process.StandardOutput.ReadLine(); line != null && line != "==="; line = process.StandardOutput.ReadLine())
                lines.Add(line);
            return string.Join("\n", lines);
        });
        if (!read.Wait(TimeSpan.FromSeconds(60)))
            throw new TimeoutException("the phone showed no screen");
        return read.Result;
    }

    public void Dispose()
    {
        if (!process.HasExited)
            process.StandardInput.WriteLine("quit");
        if (!process.WaitForExit(5000))
            process.Kill();
    }
}
