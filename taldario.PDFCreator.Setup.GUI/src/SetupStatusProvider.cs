/*
 * Supplies one shared SetupStatus instance that is created once per provider.
 */
namespace taldario.PDFCreator.Setup.GUI
{
    public class SetupStatusProvider : ISetupStatusProvider
    {
        public SetupStatus Status { get; } = new SetupStatus();
    }
}
