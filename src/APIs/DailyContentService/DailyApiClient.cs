using MINOVO.Utils;
using Refit;

namespace MINOVO.APIs.DailyContentService
{
    /// <summary>
    /// The Refit client of the daily-content service, at the base address setting.
    /// </summary>
    public static class DailyApiClient
    {
        public static IDailyService DailyService { get; } = RestService.For<IDailyService>(Constants.DailyServiceBaseAddress);
    }
}
