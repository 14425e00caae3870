using MINOVO.Models;
using Refit;

namespace MINOVO.APIs.DailyContentService;

/// <summary>
/// Refit generates the HTTP client from these attributes; each route is relative to the client's
/// base address, and each response body is deserialized into the declared return type.
/// </summary>
public interface IDailyService
{
    /// <summary>
    /// Get the available daily G and CV with the necessary dependency
    /// </summary>
    [Get("/api/GetDailyGCV")]
    Task<List<DailyG_CVModel>> GetDailyGCVAsync();

    /// <summary>
    /// Get all Daily Suggestions
    /// </summary>
    [Get("/api/GetAllDailySuggestions")]
    Task<List<DailySuggestionModel>> GetAllDailySuggestionsAsync();

    /// <summary>
    /// Get all videos tutorials
    /// </summary>
    [Get("/api/GetVideoSuggestions")]
    Task<List<VideoSuggestionModel>> GetAllVideoSuggestionsAsync();

    /// <summary>
    /// Get a specific video suggestion by its id
    /// </summary>
    /// <param name="id">The Id of the video</param>
    [Get("/api/GetVideoSuggestionById/{id}")]
    public Task<VideoSuggestionModel> GetVideoSuggestionByIdAsync(int id);

    /// <summary>
    /// Get a specific daily suggestion by its id
    /// </summary>
    /// <param name="id">The id of the Daily suggestion</param>
    [Get("/api/GetDailySuggestionById/{id}")]
    public Task<DailySuggestionModel> GetDailySuggestionByIdAsync(int id);
}
