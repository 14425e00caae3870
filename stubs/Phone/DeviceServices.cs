// Part of the phone stand-in: the device services the app reaches through MAUI's own
// interfaces. MAUI keeps their setters internal, so Install puts them in place by reflection.
using System.Net;
using System.Reflection;
using System.Text.Json;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.ApplicationModel.DataTransfer;
using Microsoft.Maui.Networking;
using Microsoft.Maui.Storage;

namespace Phone;

public static class DeviceServices
{
    public static PhoneConnectivity Install(string dataFolder)
    {
        Directory.CreateDirectory(dataFolder);
        var connectivity = new PhoneConnectivity();
        Set(typeof(Preferences), "SetDefault", new PhonePreferences(Path.Combine(dataFolder, "preferences.json")));
        Set(typeof(FileSystem), "SetCurrent", new PhoneFileSystem(dataFolder));
        Set(typeof(Share), "SetDefault", new PhoneShare());
        Set(typeof(Launcher), "SetDefault", new PhoneLauncher());
        Set(typeof(Connectivity), "SetCurrent", connectivity);
        Set(typeof(AppInfo), "SetCurrent", new PhoneAppInfo());
        return connectivity;
    }

    static void Set(Type holder, string setter, object service) =>
        holder.GetMethod(setter, BindingFlags.Static | BindingFlags.NonPublic)!.Invoke(null, [service]);
}

/// <summary>Preferences kept in a JSON file of the data folder.</summary>
sealed class PhonePreferences(string file) : IPreferences
{
    readonly Dictionary<string, JsonElement> values =
        File.Exists(file) ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(file))! : new();

    /// <summary>
    /// sharedName is ignored by every member here, so all shared containers use one dictionary and
    /// one file, whereas MAUI's Preferences keeps each shared name separate.
    /// </summary>
    public bool ContainsKey(string key, string? sharedName = null) { lock (values) return values.ContainsKey(key); }

    public void Remove(string key, string? sharedName = null) { lock (values) { values.Remove(key); Save(); } }

    public void Clear(string? sharedName = null) { lock (values) { values.Clear(); Save(); } }

    public void Set<T>(string key, T value, string? sharedName = null)
    {
        lock (values) { values[key] = JsonSerializer.SerializeToElement(value); Save(); }
    }

    public T Get<T>(string key, T defaultValue, string? sharedName = null)
    {
        lock (values) return values.TryGetValue(key, out var value) ? value.Deserialize<T>()! : defaultValue;
    }

    void Save() => File.WriteAllText(file, JsonSerializer.Serialize(values));
}

/// <summary>App data and cache in the data folder; the packaged files beside the app.</summary>
sealed class PhoneFileSystem(string dataFolder) : IFileSystem
{
    static string Packaged(string name) => Path.Combine(AppContext.BaseDirectory, "Resources", "Raw", name);

    public string CacheDirectory => Directory.CreateDirectory(Path.Combine(dataFolder, "cache")).FullName;
    public string AppDataDirectory => Directory.CreateDirectory(Path.Combine(dataFolder, "app")).FullName;
    public Task<Stream> OpenAppPackageFileAsync(string filename) => Task.FromResult<Stream>(File.OpenRead(Packaged(filename)));
    public Task<bool> AppPackageFileExistsAsync(string filename) => Task.FromResult(File.Exists(Packaged(filename)));
}

/// <summary>The share sheet: prints what the app shares.</summary>
sealed class PhoneShare : IShare
{
    /// <summary>
    /// Requests are only written to the console and complete at once, whereas MAUI shows the
    /// platform share sheet.
    /// </summary>
    public Task RequestAsync(ShareTextRequest request) => Print(request.Title, request.Text ?? request.Uri);
    public Task RequestAsync(ShareFileRequest request) => Print(request.Title, request.File?.FullPath);
    public Task RequestAsync(ShareMultipleFilesRequest request) => Print(request.Title, string.Join(", ", request.Files?.Select(f => f.FullPath) ?? []));

    static Task Print(string? title, string? what)
    {
        Console.WriteLine($"[share] {title}: {what}");
        return Task.CompletedTask;
    }
}

/// <summary>The launcher: prints what the app opens.</summary>
sealed class PhoneLauncher : ILauncher
{
    /// <summary>
    /// Every call here returns true, opens nothing and only prints, whereas MAUI's Launcher asks
    /// the device and opens the target.
    /// </summary>
    public Task<bool> CanOpenAsync(Uri uri) => Task.FromResult(true);
    public Task<bool> OpenAsync(Uri uri) => Open(uri.ToString());
    public Task<bool> OpenAsync(OpenFileRequest request) => Open(request.File?.FullPath);
    public Task<bool> TryOpenAsync(Uri uri) => Open(uri.ToString());

    static Task<bool> Open(string? what)
    {
        Console.WriteLine($"[open] {what}");
        return Task.FromResult(true);
    }
}

/// <summary>
/// The network switch. Off, it also makes every new HTTP connection fail, as a phone without
/// network does.
/// </summary>
public sealed class PhoneConnectivity : IConnectivity
{
    readonly IWebProxy online = HttpClient.DefaultProxy;

    public NetworkAccess NetworkAccess { get; private set; } = NetworkAccess.Internet;
    public IEnumerable<ConnectionProfile> ConnectionProfiles => NetworkAccess == NetworkAccess.Internet ? [ConnectionProfile.WiFi] : [];
    public event EventHandler<ConnectivityChangedEventArgs>? ConnectivityChanged;

    public void Switch(bool on)
    {
        NetworkAccess = on ? NetworkAccess.Internet : NetworkAccess.None;
        HttpClient.DefaultProxy = on ? online : new NoNetwork();
        ConnectivityChanged?.Invoke(this, new ConnectivityChangedEventArgs(NetworkAccess, ConnectionProfiles));
    }

    sealed class NoNetwork : IWebProxy
    {
        public ICredentials? Credentials { get; set; }
        public Uri GetProxy(Uri destination) => new("http://offline.invalid");
        public bool IsBypassed(Uri host) => false;
    }
}

/// <summary>What the app asks of the device's app info: the system theme is light.</summary>
sealed class PhoneAppInfo : IAppInfo
{
    public string PackageName => "MINOVO";
    public string Name => "MINOVO";
    public string VersionString => "1.0";
    public Version Version => new(1, 0);
    public string BuildString => "1";
    /// <summary>
    /// ShowSettingsUI does nothing here, whereas MAUI opens the app's system settings page; the
    /// other members return fixed values.
    /// </summary>
    public void ShowSettingsUI() { }
    public AppTheme RequestedTheme => AppTheme.Light;
    public AppPackagingModel PackagingModel => AppPackagingModel.Packaged;
    public LayoutDirection RequestedLayoutDirection => LayoutDirection.LeftToRight;
}
