namespace NASAJunoMission.Services;

/// <summary>
/// The store the app reads its catalogue from; MauiProgram registers MockDataStore for it.
/// </summary>
public interface IDataStore<T>
{
    Task<T> GetItemAsync(string id);

    Task<IEnumerable<T>> GetItemsAsync(bool forceRefresh = false);

    IEnumerable<T> GetItems();
}
