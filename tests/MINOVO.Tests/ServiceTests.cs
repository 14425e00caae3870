/*
 * Starts a DailyContentServer process on a free loopback port and runs xUnit tests of the home
 * page against it through PhoneSession. Through IClassFixture, the tests of ServiceTests share one
 * ServerFixture, so the server starts once for them. Its constructor blocks until /generate_204
 * answers 204. Each test then opens a session aimed at that address, sends "back" first, drives it
 * with text commands and asserts on the screen text each command returns.
 */
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using Xunit;

namespace MINOVO.Tests;

/// <summary>The daily-content service stand-in, started once on a free loopback port.</summary>
public sealed class ServerFixture : IDisposable
{
    readonly Process process;

    public string Address { get; }

    public ServerFixture()
    {
        // Port 0 lets the operating system pick a free port. The listener is stopped right away so
        // the server process can bind that same port.
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        Address = $"http://127.0.0.1:{((IPEndPoint)listener.LocalEndpoint).Port}";
        listener.Stop();
        // Builds the server's output folder by swapping the test project's path segment in this
        // test's output directory, so both projects must share the same layout below that segment.
        var folder = AppContext.BaseDirectory.Replace(Path.Combine("tests", "MINOVO.Tests"), Path.Combine("stubs", "DailyContentServer"));
        var start = new ProcessStartInfo("dotnet") { RedirectStandardOutput = true };
        foreach (var argument in new[] { Path.Combine(folder, "DailyContentServer.dll"), "--urls", Address })
            start.ArgumentList.Add(argument);
        process = Process.Start(start);
        using var client = new HttpClient();
        // Polls up to 100 times with 200 ms pauses, about 20 seconds, before giving up. Reading
        // Result wraps a refused connection in an AggregateException, which is ignored while the
        // server starts.
        for (var tries = 0; tries < 100; tries++)
        {
            try { if (client.GetAsync(Address + "/generate_204").Result.StatusCode == HttpStatusCode.NoContent) return; }
            catch (AggregateException) { }
            Thread.Sleep(200);
        }
        throw new TimeoutException("the service stand-in did not start");
    }

    /// <summary>
    /// Kills the server process when the fixture is disposed.
    /// </summary>
    public void Dispose() => process.Kill();
}

/// <summary>The home page fed by the daily-content service.</summary>
public class ServiceTests(ServerFixture server) : IClassFixture<ServerFixture>
{
    PhoneSession Online(string folder = null)
    {
        var phone = new PhoneSession(folder, server.Address);
        phone.Do("back");
        return phone;
    }

    [Fact]
    public void HomeShowsTheServiceDailyHymnSuggestionsAndVideos()
    {
        using var phone = Online();
        var home = phone.Do("wait 8"); // the home page loads again once its greeting has played
        Assert.Contains("Rendons grâce au Seigneur, car il est bon", home);
        Assert.Contains("[image back2.jpg]", home);
        Assert.DoesNotContain("Chant retiré", home);
        Assert.DoesNotContain("Mode hors ligne", home);
        phone.Tap("<f5da>");
        Assert.Contains("✍️ Auteur : Auteur inconnu", phone.Tap("(Partager"));
        phone.Do("back");

        // These assertions check the home snapshot taken after the wait, not the screens returned
        // by the taps above.
        Assert.Contains("Service", home);
        Assert.DoesNotContain("Méditation", home);
        Assert.Contains("Fidélité", phone.Tap("(Voir plus)"));
        Assert.DoesNotContain("Fidélité", phone.Tap("(Voir moins)"));
        Assert.Contains("Référence inconnue", home);

        foreach (var thumbnail in new[] { "https://img.youtube.com/vi/abc123XYZ/hqdefault.jpg", "https://img.youtube.com/vi/def456UVW/hqdefault.jpg",
                     "https://vumbnail.com/76979871.jpg", "https://www.dailymotion.com/thumbnail/video/x7tgad0", "[image f.png]" })
            Assert.Contains(thumbnail, home);
        // The YouTube item opens in a popup that must be closed before the next tap. The Vimeo
        // item below is opened with "[open]" instead.
        Assert.Contains("(web https://youtu.be/abc123XYZ)", phone.Tap("Chorale en direct"));
        phone.Tap("(Fermer)");
        Assert.Contains("[open] https://vimeo.com/76979871", phone.Tap("Concert"));
        // Tapping this item must produce neither an "[open]" line nor a popup.
        var soon = phone.Tap("Bientôt");
        Assert.DoesNotContain("[open]", soon);
        Assert.DoesNotContain("--- popup", soon);
    }

    [Fact]
    public void AStartWithoutTheServiceShowsTheSavedCopies()
    {
        string folder;
        using (var phone = Online())
            folder = phone.DataFolder;
        // Reuses the data folder the online session wrote and passes no address, so this session
        // starts without the service.
        using var offline = new PhoneSession(folder);
        var home = offline.Do("back");
        Assert.Contains("Mode hors ligne", home);
        Assert.Contains("Rendons grâce au Seigneur, car il est bon", home);
        Assert.Contains("Louange du matin", home);
        Assert.Contains("Chorale en direct", home);
    }

    [Fact]
    public void NetworkOffThenOnShowsTheSnackbar()
    {
        using var phone = Online();
        // Leaving and returning to MainPage makes the page appear more than once before the
        // network change.
        phone.Do("tab CantiquePage");
        phone.Do("tab MainPage");
        var off = phone.Do("net off");
        Assert.Contains("Mode hors ligne", off);
        Assert.Single(off.Split('\n'), line => line == "[Snackbar] Message: Mode hors ligne"); // one handler, however often the page appeared
        Assert.DoesNotContain("Mode hors ligne", phone.Do("wait 10")); // the page takes in a change once its snackbar is gone
        Assert.Contains("Connexion rétablie", phone.Do("net on"));
    }

    [Fact]
    public void PullToRefreshReloadsTheSuggestions()
    {
        using var phone = Online();
        phone.Do("wait 8");
        Assert.Contains("Fidélité", phone.Tap("(Voir plus)"));
        // After the refresh, the suggestions list must come back collapsed even though it was
        // expanded before.
        phone.Do("refresh");
        Assert.DoesNotContain("Fidélité", phone.Do("wait 8"));
    }
}
