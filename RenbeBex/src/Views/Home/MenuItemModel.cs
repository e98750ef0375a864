using System;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace RenbeBex.Views.Home
{
    public class MenuItemModel
    {
        public string SvgImage { get; set; }
        public string Title { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// No-op default, so binding needs no null check.
        /// </summary>
        public Command TapCommand { get; set; } = new Command(() => { });
        /// <summary>
        /// Default returns a 100 ms delay, so awaiting an unset Action completes.
        /// </summary>
        public Func<Task> Action { get; set; } = () => Task.Delay(100);
    }
}
