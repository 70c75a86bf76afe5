using System.Diagnostics;
using System.Text;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Runs the host as a player would: a fresh process started on Title, with the device language and
/// an optional setting, fed typed commands.
/// </summary>
static class Run
{
    public static string Host(string lang, string setting, params string[] commands)
    {
        var start = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "Host.dll"))
        {
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
            StandardOutputEncoding = Encoding.UTF8,
        };
        start.Environment["LANG"] = lang;
        start.Environment.Remove("GAME_ADS");
        start.Environment.Remove("GAME_NETWORK");
        if (setting != null) start.Environment[setting.Split('=')[0]] = setting.Split('=')[1];
        using var host = Process.Start(start);
        host.StandardInput.Write(string.Join("\n", commands) + "\n");
        host.StandardInput.Close();
        var output = host.StandardOutput.ReadToEnd();
        host.WaitForExit();
        Assert.DoesNotContain("exception:", output);
        return output;
    }

    // What each `show` printed (AudioManager is always the first object), with the lines after it.
    public static string[] Shows(string output) => output.Split("\nAudioManager\n").Skip(1).ToArray();

    // The line of a show for the named object, or null when it isn't shown.
    public static string Line(string show, string name) =>
        show.Split('\n').Select(l => l.Trim()).FirstOrDefault(l => l == name || l.StartsWith(name + " "));

    public static string[] Scenes(string output) =>
        output.Split('\n').Where(l => l.StartsWith("scene: ")).Select(l => l.Substring(7)).ToArray();
}
