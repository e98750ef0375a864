using System.Windows.Input;

namespace RenbeBex.Views.LandingView
{
    public class CommandData
    {
        public ICommand Command { get; }

        public string Title { get; }

        public object CommandParameter { get; }
        /// <summary>
        /// The properties have no setters, so the values are fixed once constructed.
        /// </summary>
        public CommandData(ICommand command, string title, object commandParameter = null)
        {
            Command = command;
            Title = title;
            CommandParameter = commandParameter;
        }
    }
}
