/*
 * Bundles a command with a display title and an optional parameter for a view to bind as one item.
 */
using System.Windows.Input;

namespace RenbeBex.Views.LandingView
{
    public class CommandData
    {
        public ICommand Command { get; private set; }

        /// <summary>The same command, under the name object initializers give it.</summary>
        public ICommand SelectedCommand { get => Command; set => Command = value; }

        public string Title { get; set; }

        /// <summary>
        /// Get-only, so only the three-argument constructor sets it; the parameterless constructor
        /// leaves it null.
        /// </summary>
        public object CommandParameter { get; }
        public CommandData()
        {
        }

        public CommandData(ICommand command, string title, object commandParameter = null)
        {
            Command = command;
            Title = title;
            CommandParameter = commandParameter;
        }
    }
}
