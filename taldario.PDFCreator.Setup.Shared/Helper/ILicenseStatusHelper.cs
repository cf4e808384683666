using Optional;
using taldario.LicenseValidator.Interface.Data;
using taldario.PDFCreator.Setup.Shared.Translations;

namespace taldario.PDFCreator.Setup.Shared.Helper
{
    public interface ILicenseStatusHelper
    {
        LicenseStatus DetermineLicenseStatus(Option<Activation, LicenseError> activationResult, ActivationTranslation translation);
    }
}
