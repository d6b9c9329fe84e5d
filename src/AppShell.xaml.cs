/*
 * Registers the routes "itemdetailpage" and "itemimagepage", so GoToAsync can open those pages by
 * name.
 */
using NASAJunoMission.Views;

namespace NASAJunoMission;

public partial class AppShell : Shell
{
    public AppShell()
    {
        InitializeComponent();
        Routing.RegisterRoute("itemdetailpage", typeof(ItemDetailPage));
        Routing.RegisterRoute("itemimagepage", typeof(ItemImagePage));
    }
}
