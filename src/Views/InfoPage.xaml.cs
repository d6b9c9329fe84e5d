/*
 * Shows an information page with one button that opens a fixed reference article in the system's
 * preferred browser and reports any launch failure in an alert.
 */
using Microsoft.Maui.ApplicationModel;

namespace NASAJunoMission.Views;

public partial class InfoPage : ContentPage
{
    public const string uriStringDetails = "https://en.wikipedia.org/wiki/Juno_(spacecraft)";

    public InfoPage()
	{
		InitializeComponent();
    }

    async void OnDetailsClicked(object sender, EventArgs e)
    {
        try
        {
            await Browser.Default.OpenAsync(uriStringDetails, BrowserLaunchMode.SystemPreferred);
        }
        catch (Exception ex)
        {
            await DisplayAlert("Alert", ex.ToString(), "OK");
        }
    }
}
