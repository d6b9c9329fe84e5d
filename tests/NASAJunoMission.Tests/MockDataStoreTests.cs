/*
 * Checks MockDataStore's catalogue: lookup by id, that every large and small picture file it names
 * exists under src/Resources/Images, and that no credit holds 'Â'.
 */
using NASAJunoMission.Services;

namespace NASAJunoMission.Tests;

public class MockDataStoreTests
{
    readonly MockDataStore store = new();

    [Fact]
    public async Task GetItemAsyncFindsAnEntryByItsIdAndNothingForAnUnknownId()
    {
        // Needs at least five entries; Assert.Same demands the very same object back.
        var entry = store.GetItems().ElementAt(4);

        Assert.Same(entry, await store.GetItemAsync(entry.Id));
        Assert.Null(await store.GetItemAsync(Guid.NewGuid().ToString()));
    }

    [Fact]
    public void EveryPictureOfTheCatalogueShipsWithTheApp()
    {
        var folder = new DirectoryInfo(AppContext.BaseDirectory);
        // Climbs to the first ancestor holding src/Resources/Images; past the root, Parent is null
        // and the loop throws.
        while (!Directory.Exists(Path.Combine(folder.FullName, "src", "Resources", "Images")))
            folder = folder.Parent!;
        var images = Path.Combine(folder.FullName, "src", "Resources", "Images");

        var missing = store.GetItems()
            .SelectMany(item => new[] { item.PictureFileName, item.SmallPictureFileName })
            .Where(name => !File.Exists(Path.Combine(images, name)));

        Assert.Empty(missing);
    }

    [Fact]
    public void CreditsShowTheCopyrightSignAsAPlainSign()
    {
        Assert.DoesNotContain(store.GetItems(), item => item.PictureCredits.Contains('Â'));
    }
}
