/*
 * Drives PinchToZoomContainer's pinch handler directly and checks the picture's scale and
 * translation after one or two pinches.
 */
using NASAJunoMission.Helpers;

namespace NASAJunoMission.Tests;

public class PinchToZoomContainerTests
{
    readonly Image picture = new();
    readonly PinchToZoomContainer container;

    public PinchToZoomContainerTests()
    {
        // Arranging both at 200 by 100 gives the handler real values for Width, Height and the
        // content's position (0, 0).
        container = new PinchToZoomContainer { Content = picture };
        ((IView)container).Arrange(new Rect(0, 0, 200, 100));
        ((IView)picture).Arrange(new Rect(0, 0, 200, 100));
    }

    void Pinch(double factor, double originX, double originY)
    {
        var pinch = (IPinchGestureController)container.GestureRecognizers.OfType<PinchGestureRecognizer>().Single();
        var origin = new Point(originX, originY);
        pinch.SendPinchStarted(container, origin);
        pinch.SendPinch(container, factor, origin);
        pinch.SendPinchEnded(container);
    }

    [Fact]
    public void EachPinchGoesOnFromTheLastAndKeepsThePointPinchedInPlace()
    {
        // Origin (0.25, 0.5) is point (50, 50); scale 1 to 2 gives translation 50 - 50 * 2 = -50
        // on both axes, within the limits -200 and -100.
        Pinch(2, 0.25, 0.5);
        Assert.Equal((2.0, -50.0, -50.0), (picture.Scale, picture.TranslationX, picture.TranslationY));

        // From scale 2, factor 1.5 gives 3: 50 - (50 + 50) * 3 / 2 = -100 on both axes.
        Pinch(1.5, 0.25, 0.5);
        Assert.Equal((3.0, -100.0, -100.0), (picture.Scale, picture.TranslationX, picture.TranslationY));
    }

    [Fact]
    public void ThePictureNeverGetsSmallerThanItsOwnSize()
    {
        Pinch(2, 0.25, 0.5);
        // 2 * 0.1 is raised to scale 1; translation X 200 - 250 / 2 = 75 and Y 100 - 150 / 2 = 25
        // are both clamped to 0.
        Pinch(0.1, 1, 1);

        Assert.Equal((1.0, 0.0, 0.0), (picture.Scale, picture.TranslationX, picture.TranslationY));
    }
}
