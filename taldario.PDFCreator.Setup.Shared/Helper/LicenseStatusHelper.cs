using System;
using Optional;
using taldario.LicenseValidator.Interface.Data;
using taldario.PDFCreator.Setup.Shared.Translations;

namespace taldario.PDFCreator.Setup.Shared.Helper
{
    public class LicenseStatusHelper : ILicenseStatusHelper
    {
        public LicenseStatus DetermineLicenseStatus(Option<Activation, LicenseError> activationResult, ActivationTranslation translation)
        {
            return activationResult.Match(
                activation => activation.ActivatedTill > DateTime.Now
                    ? new LicenseStatus { LicenseIsValid = true, StatusString = translation.ActivationValid, Campaign = activation.Campaign }
                    : new LicenseStatus { StatusString = translation.ActivationExpired },
                error => new LicenseStatus
                {
                    StatusString = error.Code == LicenseErrorCode.ServerRefused ? translation.ServerRefused : translation.InvalidKey
                });
        }
    }
}
