/*
 * A detail view model holding one menu item, which stays null when the constructor gets no
 * argument.
 */
using RenbeBex.Models;

namespace RenbeBex.ViewModels
{
    public class ItemDetailViewModel : NotifyPropertyChange
    {
        public ItemDetailViewModel(MenuItem menuItem = null)
        {
            MenuItem = menuItem;
        }

        public MenuItem MenuItem { get; set; }
    }
}
