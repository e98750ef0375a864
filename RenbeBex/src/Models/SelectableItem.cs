/*
 * A plain title-and-flag item. It does not raise change notifications, so a bound view does not
 * see a later change to IsSelected or Title.
 */
namespace RenbeBex.Models
{
    public class SelectableItem
    {
        public SelectableItem(string title, bool isSelected)
        {
            IsSelected = isSelected;
            Title = title;
        }
        public string Title { get; set; }
        public bool IsSelected { get; set; }
        /// <summary>
        /// Returning Title means any control or code that formats the item with ToString shows its
        /// title.
        /// </summary>
        public override string ToString()
        {
            return Title;
        }
    }
}
