using NASAJunoMission.Models;
using NASAJunoMission.Services;

namespace NASAJunoMission.ViewModels;

/// <summary>
/// The catalogue list's view model: every entry of the app's data store, in its order.
/// </summary>
public class ItemsViewModel
{
    public IEnumerable<Item> Items { get; }

    public ItemsViewModel(IDataStore<Item> dataStore)
    {
        Items = dataStore.GetItems();
    }
}
