// Stands in for the daily-content web service, the maker's server, which cannot be reached
// here. It serves the routes the app calls from daily-content.json beside it, keyed as the
// app's models read them, and answers the connectivity probe. Start it on loopback:
//   dotnet run --project stubs/DailyContentServer -- --urls http://127.0.0.1:5080
using System.Text.Json.Nodes;

var data = JsonNode.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "daily-content.json")))!;
var app = WebApplication.CreateBuilder(args).Build();

// Only the active daily hymns, newest first.
app.MapGet("/api/GetDailyGCV", () => Results.Json(data["daily"]!.AsArray()
    .Where(daily => (int)daily!["is_active"]! == 1)
    .OrderByDescending(daily => (DateTime)daily!["date"]!)));
app.MapGet("/api/GetAllDailySuggestions", () => Results.Json(data["suggestions"]));
app.MapGet("/api/GetVideoSuggestions", () => Results.Json(data["videos"]));
app.MapGet("/generate_204", () => Results.NoContent());

app.Run();
