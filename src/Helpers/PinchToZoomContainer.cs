namespace NASAJunoMission.Helpers;

/// <summary>
/// Zooms its content with a pinch, about the point pinched. Each pinch goes on from the zoom that
/// the last one left, and the content never gets smaller than its own size (scale 1).
/// </summary>
public class PinchToZoomContainer : ContentView
{
    public PinchToZoomContainer()
    {
        var pinch = new PinchGestureRecognizer();
        pinch.PinchUpdated += OnPinchUpdated;
        GestureRecognizers.Add(pinch);
    }

    void OnPinchUpdated(object? sender, PinchGestureUpdatedEventArgs e)
    {
        if (e.Status != GestureStatus.Running || Content == null)
            return;

        // e.Scale is the change since the previous update.
        double scale = Content.Scale;
        double newScale = Math.Max(1, scale * e.Scale);

        // With the anchor at the content's top left corner, a point p of the content shows at
        // X + TranslationX + Scale * p; the point under the fingers keeps its place, and the
        // content keeps covering the area it had at scale 1.
        Content.AnchorX = 0;
        Content.AnchorY = 0;
        double x = e.ScaleOrigin.X * Width - Content.X;
        double y = e.ScaleOrigin.Y * Height - Content.Y;
        Content.TranslationX = Clamp(x - (x - Content.TranslationX) * newScale / scale, Content.Width * (1 - newScale));
        Content.TranslationY = Clamp(y - (y - Content.TranslationY) * newScale / scale, Content.Height * (1 - newScale));
        Content.Scale = newScale;
    }

    static double Clamp(double translation, double least) => Math.Min(0, Math.Max(least, translation));
}
