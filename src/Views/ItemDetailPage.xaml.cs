using System.ComponentModel;
using NASAJunoMission.Models;

namespace NASAJunoMission.Views;

[QueryProperty(nameof(Item), "SelectedItem")]
public partial class ItemDetailPage: ContentPage, IQueryAttributable, INotifyPropertyChanged
{
    /// <summary>
    /// The selected item.
    /// </summary>
    public Item Item { get; private set; }

    /// <summary>
    /// Receives the attributes from a query when requested. Belongs to the interface "IQueryAttributable"
    /// </summary>
    /// <param name="query">Data coming from previous pages</param>
    public void ApplyQueryAttributes(IDictionary<string, object> query)
    {
        // The indexer throws KeyNotFoundException when "SelectedItem" is absent; "as" leaves Item
        // null if the value is not an Item.
        Item = query["SelectedItem"] as Item;
        OnPropertyChanged("SelectedItem");
        // The bindings read Item.*, so raising "Item" is what refreshes the labels and image.
        OnPropertyChanged("Item");
    }

    /// <summary>
    /// Constructor of the class. Initializes components and defines the binding context.
    /// </summary>
    public ItemDetailPage()
    {
        InitializeComponent();
        // The context is set on the scroll view only, so the page Title binding does not resolve
        // against this page.
        ItemScrollView.BindingContext = this;
    }

    /// <summary>
    /// On an image click the view to the image page with details is called.
    /// </summary>
    /// <param name="sender">The class where event is called.</param>
    /// <param name="e">The event arguments.</param>
    private async void OnImageButtonClicked(object sender, EventArgs e)
    {
        var navParam = new Dictionary<string, object>
        {
            { "SelectedItemInImage" , Item }
        };

        // The image page reads the item under the key "SelectedItemInImage", not "SelectedItem".
        await Shell.Current.GoToAsync("itemimagepage", navParam);
    }

    /// <summary>
    /// On a details button click, the link that comes with the data is opened in a web browser. 
    /// </summary>
    /// <param name="sender">The class where event is called.</param>
    /// <param name="e">The event arguments.</param>
    private async void OnDetailsClicked(object sender, EventArgs e)
    {
        try
        {
            await Browser.OpenAsync(Item.UrlAddress);
        }
        catch (Exception ex)
        {
            // A null Item or an invalid address also lands here, shown as the full exception text.
            await DisplayAlert("Alert", ex.ToString(), "OK");
        }
    }
}
