using NASAJunoMission.Models;
using NASAJunoMission.ViewModels;

namespace NASAJunoMission.Views;

public partial class ItemsPage : ContentPage
{
    public ItemsPage(ItemsViewModel viewModel)
    {
        InitializeComponent();
        BindingContext = viewModel;
    }

    /// <summary>
    /// Opens the detail page of the chosen entry. The selection is cleared first, so that back on
    /// the list the same entry opens again.
    /// </summary>
    /// <param name="sender">The catalogue's CollectionView.</param>
    /// <param name="e">The event arguments.</param>
    private async void OnSelectionChanged(object sender, SelectionChangedEventArgs e)
    {
        if (e.CurrentSelection.FirstOrDefault() is not Item item)
            return;
        ((CollectionView)sender).SelectedItem = null;

        var navParam = new Dictionary<string, object>
        {
            { "SelectedItem", item }
        };
        await Shell.Current.GoToAsync("itemdetailpage", navParam);
    }
}
