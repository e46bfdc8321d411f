using System.Windows.Input;

namespace NationalInstruments.PackageManagement.UI
{
    /// <summary>
    /// Some functions in the UI require a Name public property. This interface provides a common way
    /// to access this information about shortcuts. The Command that this interfaces wraps will be a
    /// Typed command for convenience.
    /// </summary>
    public interface INamedCommand : ICommand
    {
        /// <summary>
        /// Gets the name of the command.
        /// </summary>
        string Name { get; }
    }
}
