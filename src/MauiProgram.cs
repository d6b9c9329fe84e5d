using NASAJunoMission.Models;
using NASAJunoMission.Services;
using NASAJunoMission.ViewModels;

namespace NASAJunoMission;

public static class MauiProgram
{
    /// <summary>
    /// Called by the phone platform at start: builds the app with its services.
    /// </summary>
    public static MauiApp CreateMauiApp()
    {
        var builder = MauiApp.CreateBuilder();
        builder.UseMauiApp<App>();
        builder.Services.AddSingleton<IDataStore<Item>, MockDataStore>();
        builder.Services.AddTransient<ItemsViewModel>();
        return builder.Build();
    }
}
