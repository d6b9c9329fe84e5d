/*
 * Shows a navigated-to Item by taking it from the navigation query, storing it on the page and
 * notifying bindings on a content view whose binding context is this page.
 */
using NASAJunoMission.Models;

namespace NASAJunoMission.Views;

[QueryProperty(nameof(Item), "SelectedItemInImage")]
public partial class ItemImagePage : ContentPage, IQueryAttributable
{
    public Item Item { get; private set; }

    public ItemImagePage()
    {
        InitializeComponent();
        ItemContentViewInImagePage.BindingContext = this;
    }

    public void ApplyQueryAttributes(IDictionary<string, object> query)
    {
        // Throws if the key is absent; "as" yields null for a non-Item value.
        Item = query["SelectedItemInImage"] as Item;
        OnPropertyChanged("SelectedItemInImage");
        // Needed because Item has no change notification of its own.
        OnPropertyChanged(nameof(Item));
    }
}
