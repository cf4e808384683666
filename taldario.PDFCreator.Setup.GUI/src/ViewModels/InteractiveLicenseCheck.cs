/*
 * Validates a license key for the interactive setup in two ways. Check tests the key's syntax and
 * then activates it online, and CheckOffline activates it from an activation text. Both go through
 * Activate. It builds a checker from the proxy and license server settings in the user input and
 * turns the result into a license status. It then either shows the status text as an error or
 * records the campaign and saves the activation. Every failure path waits for the user to close
 * the message and then returns false.
 */
using System;
using System.Threading.Tasks;
using taldario.Obsidian.Trigger;
using taldario.PDFCreator.Setup.GUI.Interactions;
using taldario.PDFCreator.Setup.GUI.Workflow;
using taldario.PDFCreator.Setup.Shared.Helper;
using taldario.PDFCreator.Setup.Shared.Translations;
using Optional;
using taldario.LicenseValidator.Interface;
using taldario.LicenseValidator.Interface.Data;
using taldario.LicenseValidator.Interface.Tools;

namespace taldario.PDFCreator.Setup.GUI.ViewModels
{
    /// <summary>
    /// Checks a license key as the unattended install does and shows why it failed.
    /// </summary>
    public class InteractiveLicenseCheck
    {
        private readonly ILicenseCheckerBuilder _licenseCheckerBuilder;
        private readonly ILicenseStatusHelper _licenseStatusHelper;
        private readonly ILicenseKeySyntaxChecker _syntaxChecker;
        private readonly IInteractionRequest _interactionRequest;
        private readonly IPDFCreatorRegistryHelper _registryHelper;

        public InteractiveLicenseCheck(ILicenseCheckerBuilder licenseCheckerBuilder, ILicenseStatusHelper licenseStatusHelper,
            ILicenseKeySyntaxChecker syntaxChecker, IInteractionRequest interactionRequest,
            IPDFCreatorRegistryHelper registryHelper)
        {
            _licenseCheckerBuilder = licenseCheckerBuilder;
            _licenseStatusHelper = licenseStatusHelper;
            _syntaxChecker = syntaxChecker;
            _interactionRequest = interactionRequest;
            _registryHelper = registryHelper;
        }

        /// <summary>
        /// True for any builder other than EmptyLicenseCheckerBuilder. The start and trial-expired
        /// steps use it to decide whether a key applies.
        /// </summary>
        public bool IsLicensed => _licenseCheckerBuilder is not EmptyLicenseCheckerBuilder;

        public async Task<bool> Check(UserInput userInput)
        {
            // A key with bad syntax is refused before any checker is built or any activation is
            // tried.
            if (_syntaxChecker.ValidateLicenseKey(userInput.LicenseKey) != ValidationResult.Ok)
                return await Refuse(new ActivationTranslation().InvalidKey);

            return await Activate(userInput, checker => checker.ActivateWithoutSaving(userInput.LicenseKey));
        }

        /// <summary>
        /// Checks the activation text that the license server issued for the key elsewhere.
        /// </summary>
        public Task<bool> CheckOffline(UserInput userInput, string activationText)
            => Activate(userInput, checker => checker.ActivateOfflineWithoutSaving(userInput.LicenseKey, activationText));

        /// <summary>
        /// Saves the activation only where its status is valid; otherwise shows why.
        /// </summary>
        private async Task<bool> Activate(UserInput userInput,
            Func<ILicenseChecker, Option<Activation, LicenseError>> activate)
        {
            var checker = _licenseCheckerBuilder.GetLicenseChecker(userInput.ProxySettings, userInput.InternalLicenseServerUrl);
            // The activation is only checked here. Saving happens further down, and only when the
            // status is valid.
            var result = activate(checker);
            var status = _licenseStatusHelper.DetermineLicenseStatus(result, new ActivationTranslation());
            if (!status.LicenseIsValid)
                return await Refuse(status.StatusString);

            // The campaign is passed on only for a valid status, and before the activation is
            // saved.
            _registryHelper.WriteCampaignIfNotEmpty(status.Campaign);
            // MatchSome calls SaveActivation only when the option holds an activation, not when it
            // holds a LicenseError.
            result.MatchSome(checker.SaveActivation);
            return true;
        }

        private async Task<bool> Refuse(string message)
        {
            // Waits until the user closes the message, so the calling command stays busy until
            // then.
            await _interactionRequest.RaiseAsync(new MessageInteraction(message, MessageOptions.OK, MessageIcon.Error));
            return false;
        }
    }
}
