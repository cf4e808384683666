namespace taldario.PDFCreator.Setup.Shared.Helper
{
    public interface IAssemblyHelper
    {
        string GetAssemblyDirectory();
    }
}
