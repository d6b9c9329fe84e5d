/*
 * Runs the app on the text phone and checks each screen's lines, browser launches and alerts;
 * Phone.SetBrowser and the dispatcher are process-wide, so the tests run one at a time.
 */
using NASAJunoMission.Services;
using PhoneHost;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace NASAJunoMission.Tests;

/// <summary>
/// Each screen's job, with the app started on the stand-in phone platform as its program does.
/// </summary>
public class ScreenTests
{
    readonly StringWriter output = new();
    readonly Phone phone;
    readonly List<Models.Item> catalogue = new MockDataStore().GetItems().ToList();

    public ScreenTests()
    {
        phone = new Phone(output);
        phone.Start();
    }

    string[] Do(string line)
    {
        // Clears what earlier commands wrote, so each Do returns only this command's output, the
        // tabs line first; Start's screen remains readable only until the first Do.
        output.GetStringBuilder().Clear();
        phone.Handle(line);
        return output.ToString().Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries);
    }

    [Fact]
    public void StartShowsThreeTabsWithTheWholeCatalogueFirst()
    {
        var screen = output.ToString().Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries);

        Assert.Equal("tabs: [Images] Info About", screen[0]);
        Assert.Equal(catalogue.Select((item, i) => $"{i + 1}. ({item.SmallPictureFileName}) {item.DescriptionText}"), screen.Skip(1));
    }

    [Fact]
    public void ChoosingAnEntryOpensItsDetailsAndBackOnTheListItOpensAgain()
    {
        // Taps number from 1, so tap 7 is catalogue[6]; on its detail page tap 1 is the picture
        // and tap 2 is Details.
        var entry = catalogue[6];
        string[] details = [entry.DescriptionText, $"1. picture {entry.PictureFileName}", entry.Type, entry.Identifier, "Credit:", entry.PictureCredits, "2. Details..."];

        Assert.Equal(details, Do("7").Skip(1));
        Assert.StartsWith("1. (m001.jpg)", Do("back")[1]);
        Assert.Equal(details, Do("7").Skip(1));
    }

    [Fact]
    public void TheBigPictureOpensFullSizeAndZoomsWithAPinch()
    {
        Do("3");

        // On the third entry's detail page, tap 1 leaves a screen with only the big picture.
        Assert.Equal(["tabs: [Images] Info About", "picture m003_big.jpg"], Do("1"));
        Assert.Equal("picture m003_big.jpg zoom 2.5", Do("pinch 2.5")[1]);
    }

    [Fact]
    public async Task DetailsOpensTheEntrysAddressOrShowsAnAlertWithoutAnEntry()
    {
        Do("12");
        Assert.Equal($"browser: {catalogue[11].UrlAddress}", Do("2")[0]);

        // Passes a string instead of an Item as SelectedItem; a blank command only rewrites the
        // screen, whose fourth line is still the Details button.
        await phone.Shell.GoToAsync("itemdetailpage", new Dictionary<string, object> { { "SelectedItem", "m012.jpg" } });
        Assert.Equal("2. Details...", Do("")[3]);
        Assert.StartsWith("alert: Alert: System.NullReferenceException", Do("2")[0]);
    }

    [Fact]
    public void InfoAndAboutButtonsOpenTheirAddresses()
    {
        Do("Info");
        Assert.Equal("browser: https://en.wikipedia.org/wiki/Juno_(spacecraft)", Do("1")[0]);

        Do("About");
        Assert.Equal("browser: https://play.google.com/store/apps/details?id=com.example.NASAJunoMission", Do("1")[0]);
        Assert.Equal("browser: https://play.google.com/store/apps/dev?id=DEVELOPER_ID", Do("2")[0]);
    }

    [Fact]
    public void AFailedBrowserLaunchShowsTheExceptionInAnAlert()
    {
        // Null brings back MAUI's own browser, which fails here; the next test's Start puts the
        // text browser back.
        Phone.SetBrowser(null);
        Do("Info");

        Assert.StartsWith("alert: Alert: Microsoft.Maui.ApplicationModel.NotImplementedInReferenceAssemblyException", Do("1")[0]);
    }
}
