/*
 * A menu entry model that holds an id, a title, an icon name that has a default, and two
 * independent ways to act on it: an async delegate and an ICommand.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;

namespace RenbeBex.Models
{
    public class MenuItem
    {
        public int Id { get; set; }
        public string Title { get; set; }

        public string Icon { get; set; } = "details_icon_blue";

        /// <summary>
        /// By default the action is a 100 ms delay, so invoking MenuAction on an item that never
        /// set it still returns a completed-able Task instead of failing on null.
        /// </summary>
        public Func<Task> MenuAction { get; set; } =
                   () => Task.Delay(100);

        /// <summary>
        /// Nothing here links Command to MenuAction; each one has to be set on its own.
        /// </summary>
        public ICommand Command { get; set; }
    }
}
