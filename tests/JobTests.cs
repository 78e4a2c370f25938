using System.Diagnostics;
using System.Text;
using Xunit;

namespace VAN_0.Tests;

/// <summary>
/// One test a job: each starts the built program through stubs/start in a fresh working
/// directory under the X display of the run, and reads what a person would see.
/// </summary>
public sealed class JobTests : IDisposable
{
    static readonly string Root = Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "../../../.."));
    static readonly string Build = Path.Combine(Root, "src/bin/Debug/net48");
    const string Chrome64 = "chrome: /Program Files/Google/Chrome/Application/chrome.exe http://gallevia.co.kr";
    const string Chrome86 = "chrome: /Program Files (x86)/Google/Chrome/Application/chrome.exe http://gallevia.co.kr";

    readonly string cwd = Directory.CreateTempSubdirectory("van0-").FullName;
    readonly List<Process> started = new();

    [Theory]
    [InlineData(10)]
    [InlineData(20)]
    public void Pinning_RunsEverySecondWithTheMainWindowOpen(int processors)
    {
        foreach (var name in new[] { "vgc", "League of Legends" })
        {
            File.Copy("/bin/sleep", Path.Combine(cwd, name));
            Run(Path.Combine(cwd, name), "60");
        }
        var (program, output) = Start(processors);
        Assert.True(WaitFor(() => Shows("^Vanguard Guard$")));
        Assert.True(WaitFor(() => output.ToString().Contains(Chrome64)));
        Thread.Sleep(3000);
        Assert.False(program.HasExited);
        Assert.False(Shows("^OK$"));
    }

    [Fact]
    public void RenamedCopy_ShowsItsMessageAndExits()
    {
        foreach (var file in Directory.GetFiles(Build))
            File.Copy(file, Path.Combine(cwd, Path.GetFileName(file).Replace("Van0guard.exe", "Other.exe")));
        var (program, output) = Start(10, Path.Combine(cwd, "Other.exe"));
        Assert.True(WaitFor(() => Shows("^OK$")));
        Assert.False(Shows("^Vanguard Guard$"));
        AnswerAndExit(program);
        Assert.Equal("", output.ToString());
    }

    [Fact]
    public void SecondInstance_ShowsItsMessageAndExits_TheFirstRunsOn()
    {
        var (first, _) = Start(10);
        Assert.True(WaitFor(() => Shows("^Vanguard Guard$")));
        var (second, output) = Start(10);
        AnswerAndExit(second);
        Assert.Equal("", output.ToString());
        Assert.False(first.HasExited);
    }

    [Theory]
    [InlineData(@"C:\Windows\gallevia.co.kr.exe", "")]
    [InlineData(@"C:\Program Files (x86)\Google\Chrome\Application\chrome.exe", Chrome86 + "\n")]
    public void Browser_FollowsTheFilesThatExist(string file, string expected)
    {
        File.WriteAllText(Path.Combine(cwd, file), "");
        var (_, output) = Start(10);
        Assert.True(WaitFor(() => Shows("^Vanguard Guard$")));
        Thread.Sleep(1000);
        Assert.Equal(expected, output.ToString());
    }

    [Fact]
    public void Browser_WithoutChrome_TheProgramRunsOn()
    {
        var (program, output) = Start(10, chrome: false);
        Assert.True(WaitFor(() => Shows("^Vanguard Guard$")));
        Thread.Sleep(2000);
        Assert.False(program.HasExited);
        Assert.Equal("", output.ToString());
    }

    [Fact]
    public void OtherProcessorCount_ShowsErrorAndExits()
    {
        var (program, output) = Start(8);
        Assert.True(WaitFor(() => Shows("^Error$")));
        AnswerAndExit(program);
        Assert.Equal(Chrome64 + "\n", output.ToString());
    }

    /// <summary>Starts the program; without chrome, in a mount namespace of its own that hides the installed Chrome stand-in.</summary>
    (Process, StringBuilder) Start(int processors, string? exe = null, bool chrome = true)
    {
        var output = new StringBuilder();
        string[] start = { Path.Combine(Root, "stubs/start"), processors.ToString(), exe ?? Path.Combine(Build, "Van0guard.exe") };
        var program = chrome ? Run(start[0], start[1..])
            : Run("unshare", ["-m", "sh", "-c", "mount -t tmpfs none '/Program Files' && exec \"$@\"", "sh", .. start]);
        program.OutputDataReceived += (_, e) => { if (e.Data != null) lock (output) output.Append(e.Data).Append('\n'); };
        program.BeginOutputReadLine();
        return (program, output);
    }

    Process Run(string file, params string[] args)
    {
        var info = new ProcessStartInfo(file) { WorkingDirectory = cwd, RedirectStandardOutput = true };
        foreach (var arg in args) info.ArgumentList.Add(arg);
        var process = Process.Start(info)!;
        started.Add(process);
        return process;
    }

    /// <summary>Answers the program's message box with Return, and checks that the program then ends.</summary>
    static void AnswerAndExit(Process program)
    {
        Assert.True(WaitFor(() => Shows("^OK$")));
        Xdotool("key", "--window", Xdotool("search", "--name", "^OK$").Trim(), "Return");
        Assert.True(program.WaitForExit(10000));
        program.WaitForExit(); // and for its standard output to close
    }

    /// <summary>Whether a visible X window has a name that matches the pattern.</summary>
    static bool Shows(string pattern) => Xdotool("search", "--onlyvisible", "--name", pattern) != "";

    static string Xdotool(params string[] args)
    {
        var xdotool = Process.Start(new ProcessStartInfo("xdotool", args) { RedirectStandardOutput = true, RedirectStandardError = true })!;
        string text = xdotool.StandardOutput.ReadToEnd();
        xdotool.WaitForExit();
        return text;
    }

    static bool WaitFor(Func<bool> condition)
    {
        for (var watch = Stopwatch.StartNew(); watch.Elapsed.TotalSeconds < 30; Thread.Sleep(200))
            if (condition()) return true;
        return false;
    }

    public void Dispose()
    {
        foreach (var process in started)
            if (!process.HasExited) { process.Kill(true); process.WaitForExit(); }
        Directory.Delete(cwd, true);
    }
}
