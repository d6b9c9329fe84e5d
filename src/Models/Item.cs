namespace NASAJunoMission.Models;

/// <summary>
/// One catalogue entry: a picture of the mission with its texts, as MockDataStore fills it.
/// </summary>
public class Item
{
    public string Id { get; set; } = string.Empty;
    public string DescriptionText { get; set; } = string.Empty;
    public string Type { get; set; } = string.Empty;
    public string Distance { get; set; } = string.Empty;
    public string Identifier { get; set; } = string.Empty;
    public string PictureCredits { get; set; } = string.Empty;
    public string PictureFileName { get; set; } = string.Empty;
    public string SmallPictureFileName { get; set; } = string.Empty;
    public string UrlAddress { get; set; } = string.Empty;
}
