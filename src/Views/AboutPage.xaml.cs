/*
 * Shows an about page whose two buttons each open a fixed web address in the system's preferred
 * browser. Any failure to launch it is shown to the user in an alert instead of being thrown.
 */
using Microsoft.Maui.ApplicationModel;

namespace NASAJunoMission.Views;

public partial class AboutPage : ContentPage
{
    const string uriStringRateApp = "https://play.google.com/store/apps/details?id=com.example.NASAJunoMission";
    const string uriStringMoreApps = "https://play.google.com/store/apps/dev?id=DEVELOPER_ID";

    public AboutPage()
	{
		InitializeComponent();
    }

    /// <summary>
    /// Because an async void handler cannot pass an exception back to its caller, the catch here
    /// keeps a failed launch from escaping unhandled.
    /// </summary>
    async void OnRateAppClicked(object sender, EventArgs e)
    {
        try
        {
            await Browser.Default.OpenAsync(uriStringRateApp, BrowserLaunchMode.SystemPreferred);
        }
        catch (Exception ex)
        {
            // ToString gives the exception type, message and stack trace, not just the message.
            await DisplayAlert("Alert", ex.ToString(), "OK");
        }
    }

    async void OnMoreAppsClicked(object sender, EventArgs e)
    {
        try
        {
            await Browser.Default.OpenAsync(uriStringMoreApps, BrowserLaunchMode.SystemPreferred);
        }
        catch (Exception ex)
        {
            await DisplayAlert("Alert", ex.ToString(), "OK");
        }
    }
}
