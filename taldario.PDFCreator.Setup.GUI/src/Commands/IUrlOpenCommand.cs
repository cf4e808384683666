/*
 * Adds no members to ICommand; UrlOpenCommand implements it to open a string parameter.
 */
using System.Windows.Input;

namespace taldario.PDFCreator.Setup.GUI.Commands
{
    public interface IUrlOpenCommand : ICommand
    {
    }
}
