// Stand-in for the phone platform. No phone runs here: this class starts the app the way a
// platform does, stands in for the screen (each screen is written as text), for touch (one command
// a line), for the system browser and for alert dialogs. It draws nothing and lays nothing out.
using System.Reflection;
using System.Text;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui.Controls.Internals;
using NASAJunoMission;

namespace PhoneHost;

public class Phone
{
    readonly TextWriter output;
    readonly List<Action> taps = new();
    IMauiContext context = null!;

    public Phone(TextWriter output)
    {
        this.output = output;
    }

    public Shell Shell => (Shell)Application.Current!.Windows[0].Page!;

    /// <summary>
    /// Starts the app and writes its first screen.
    /// </summary>
    public void Start()
    {
        DispatcherProvider.SetCurrent(new ImmediateDispatcherProvider());
        SetBrowser(new Browser(output));
        var app = MauiProgram.CreateMauiApp();
        context = new MauiContext(new PlatformServices(app.Services, output));
        var window = app.Services.GetRequiredService<IApplication>().CreateWindow(new ActivationState(context));
        ((Window)window).Handler = new Handler(context);
        Shell.Handler = new Handler(context);
        WriteScreen();
    }

    /// <summary>
    /// Sets the browser that Browser.Default hands out; null brings back MAUI's own.
    /// </summary>
    public static void SetBrowser(IBrowser? browser) =>
        typeof(Microsoft.Maui.ApplicationModel.Browser)
            .GetMethod("SetDefault", BindingFlags.NonPublic | BindingFlags.Static)!
            .Invoke(null, new object?[] { browser });

    /// <summary>
    /// Carries out one command: a number taps that thing, a tab's title switches to that tab,
    /// "back" goes back and "pinch F" pinches the page's zoomable picture by F; a blank line does
    /// nothing. Then writes the screen.
    /// </summary>
    public void Handle(string line)
    {
        var words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        var tab = Shell.CurrentItem.Items.FirstOrDefault(s => string.Equals(s.Title, line.Trim(), StringComparison.OrdinalIgnoreCase));
        if (words.Length == 1 && int.TryParse(words[0], out int number) && number >= 1 && number <= taps.Count)
            taps[number - 1]();
        else if (tab != null)
            Shell.CurrentItem.CurrentItem = tab;
        else if (words.Length == 1 && words[0] == "back")
            Shell.GoToAsync("..").Wait();
        else if (words.Length == 2 && words[0] == "pinch" && double.TryParse(words[1], System.Globalization.CultureInfo.InvariantCulture, out double factor))
            Pinch(factor);
        else if (words.Length > 0)
            output.WriteLine($"unknown command: {line}");
        WriteScreen();
    }

    void Pinch(double factor)
    {
        var zoomable = Descendants(CurrentPage()).OfType<View>().FirstOrDefault(v => v.GestureRecognizers.OfType<PinchGestureRecognizer>().Any());
        if (zoomable == null)
        {
            output.WriteLine("nothing to pinch here");
            return;
        }
        var pinch = (IPinchGestureController)zoomable.GestureRecognizers.OfType<PinchGestureRecognizer>().First();
        var middle = new Point(0.5, 0.5);
        pinch.SendPinchStarted(zoomable, middle);
        pinch.SendPinch(zoomable, factor, middle);
        pinch.SendPinchEnded(zoomable);
    }

    Page CurrentPage()
    {
        ((IShellContentController)Shell.CurrentItem.CurrentItem.CurrentItem).GetOrCreateContent();
        var page = Shell.CurrentPage;
        page.Handler ??= new Handler(context);
        return page;
    }

    void WriteScreen()
    {
        taps.Clear();
        var screen = new StringBuilder();
        screen.AppendLine("tabs: " + string.Join(" ", Shell.CurrentItem.Items.Select(s => s == Shell.CurrentItem.CurrentItem ? $"[{s.Title}]" : s.Title)));
        Show(CurrentPage(), screen);
        output.Write(screen.ToString());
    }

    void Show(Element element, StringBuilder screen)
    {
        switch (element)
        {
            case Label label:
                var text = label.FormattedText != null ? string.Concat(label.FormattedText.Spans.Select(s => s.Text)) : label.Text;
                if (!string.IsNullOrWhiteSpace(text))
                    screen.AppendLine(text.Trim());
                break;
            case Button button:
                screen.AppendLine($"{Tap(() => ((IButtonController)button).SendClicked())} {button.Text}");
                break;
            case ImageButton imageButton:
                screen.AppendLine($"{Tap(() => ((IButtonController)imageButton).SendClicked())} picture {FileName(imageButton.Source)}");
                break;
            case Image image:
                screen.AppendLine($"picture {FileName(image.Source)}" + (image.Scale != 1 ? $" zoom {image.Scale:0.##}" : ""));
                break;
            case CollectionView list:
                foreach (var item in list.ItemsSource)
                {
                    var entry = (Element)list.ItemTemplate.CreateContent();
                    entry.BindingContext = item;
                    var parts = Descendants(entry).Select(e => e is Label l ? l.Text : e is Image i ? $"({FileName(i.Source)})" : null).OfType<string>();
                    screen.AppendLine($"{Tap(() => list.SelectedItem = item)} {string.Join(" ", parts)}");
                }
                break;
            default:
                foreach (var child in ((IVisualTreeElement)element).GetVisualChildren().OfType<Element>())
                    Show(child, screen);
                break;
        }
    }

    string Tap(Action action)
    {
        taps.Add(action);
        return $"{taps.Count}.";
    }

    static string FileName(ImageSource? source) => (source as FileImageSource)?.File ?? "(none)";

    static IEnumerable<Element> Descendants(Element element) =>
        ((IVisualTreeElement)element).GetVisualChildren().OfType<Element>().SelectMany(c => Descendants(c).Prepend(c));

    /// <summary>
    /// Stand-in for a platform handler: it only hands the app's services to MAUI.
    /// </summary>
    class Handler : IViewHandler
    {
        public Handler(IMauiContext context) => MauiContext = context;
        public IMauiContext? MauiContext { get; private set; }
        public IElement? VirtualView { get; private set; }
        IView? IViewHandler.VirtualView => VirtualView as IView;
        public object? PlatformView => null;
        public bool HasContainer { get; set; }
        public object? ContainerView => null;
        public void SetMauiContext(IMauiContext mauiContext) => MauiContext = mauiContext;
        public void SetVirtualView(IElement view) => VirtualView = view;
        public void UpdateValue(string property) { }
        public void Invoke(string command, object? args = null) { }
        public void DisconnectHandler() => VirtualView = null;
        /// <summary>
        /// Every view measures as zero here, unlike a MAUI platform handler, which measures its
        /// native view; PlatformView is null, and property updates, commands and arrangement are
        /// ignored.
        /// </summary>
        public Size GetDesiredSize(double widthConstraint, double heightConstraint) => Size.Zero;
        public void PlatformArrange(Rect frame) { }
    }

    /// <summary>
    /// The app's services, and the platform's alert dialog, which writes "alert: TITLE: MESSAGE".
    /// </summary>
    class PlatformServices : IServiceProvider, IKeyedServiceProvider
    {
        readonly IServiceProvider services;
        readonly Func<Page, AlertArguments, Task<bool>> alert;

        public PlatformServices(IServiceProvider services, TextWriter output)
        {
            this.services = services;
            alert = (page, arguments) =>
            {
                output.WriteLine($"alert: {arguments.Title}: {arguments.Message}");
                // No dialog is shown or waited for: the task finishes at once with true, whereas
                // MAUI's alert completes only when the user dismisses it.
                return Task.FromResult(true);
            };
        }

        public object? GetService(Type serviceType) => services.GetService(serviceType);

        public object? GetKeyedService(Type serviceType, object? serviceKey) =>
            serviceKey is "Microsoft.Maui.Controls.DisplayAlert" && serviceType == alert.GetType()
                ? alert
                : ((IKeyedServiceProvider)services).GetKeyedService(serviceType, serviceKey);

        public object GetRequiredKeyedService(Type serviceType, object? serviceKey) =>
            GetKeyedService(serviceType, serviceKey) ?? throw new InvalidOperationException($"no service {serviceType} under {serviceKey}");
    }

    /// <summary>
    /// The system browser: writes "browser: URL" for each address opened.
    /// </summary>
    class Browser : IBrowser
    {
        readonly TextWriter output;
        public Browser(TextWriter output) => this.output = output;

        public Task<bool> OpenAsync(Uri uri, BrowserLaunchOptions options)
        {
            output.WriteLine($"browser: {uri.OriginalString}");
            // Reports success without launching anything, unlike MAUI's Browser, which opens the
            // system browser.
            return Task.FromResult(true);
        }
    }

    /// <summary>
    /// The platform's UI thread: every action runs at once on the caller's thread.
    /// </summary>
    class ImmediateDispatcherProvider : IDispatcherProvider, IDispatcher
    {
        public IDispatcher? GetForCurrentThread() => this;
        /// <summary>
        /// False on every thread, whereas MAUI's dispatcher reports true when called off its UI
        /// thread.
        /// </summary>
        public bool IsDispatchRequired => false;
        public bool Dispatch(Action action)
        {
            // The action runs before Dispatch returns, whereas MAUI's dispatcher queues it on the
            // UI thread, so code after a Dispatch call here already sees its effects.
            action();
            return true;
        }
        /// <summary>
        /// The delay is ignored and the action runs at once, unlike MAUI, which waits out the delay
        /// first.
        /// </summary>
        public bool DispatchDelayed(TimeSpan delay, Action action) => Dispatch(action);
        /// <summary>
        /// MAUI's dispatcher hands out a working timer; here any code asking for one throws.
        /// </summary>
        public IDispatcherTimer CreateTimer() => throw new NotSupportedException("no timers on this stand-in");
    }
}
