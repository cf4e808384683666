/*
 * Assembles the install-check metric for a GUI run by adding user choices, setup status, timing
 * and edition data to the base metric from InstallCheckMetricBuilderBase. Build is fed by
 * GuiInstallCheckRunner with the start time and the installed PDF Architect version captured
 * earlier. Errors are logged and never propagated, so a metric is returned in every case.
 */
using taldario.LicenseValidator.Interface.Tools;
using taldario.PDFCreator.Setup.GUI.Workflow;
using taldario.PDFCreator.Setup.Shared;
using taldario.PDFCreator.Setup.Shared.Helper;
using taldario.PDFCreator.Setup.Shared.Interfaces;
using System;
using System.Collections.Generic;

namespace taldario.PDFCreator.Setup.GUI
{
    public class GuiInstallCheckMetricBuilder : InstallCheckMetricBuilderBase, IGuiInstallCheckMetricBuilder
    {
        private readonly ICurrentVersionHelper _currentVersionHelper;

        public GuiInstallCheckMetricBuilder(IMachineInfoHelper machineInfoHelper, IKernel32 kernel32,
            ITerminalServerDetection terminalServerDetection, IArchitectureHelper architectureHelper, IInstallIdGenerator installIdGenerator,
            ICurrentVersionHelper currentVersionHelper) : base(machineInfoHelper, kernel32, terminalServerDetection, architectureHelper, installIdGenerator)
        {
            _currentVersionHelper = currentVersionHelper;
        }

        public InstallCheckMetric Build(UserInput userInput, SetupStatus setupStatus, DateTime startTime,
            Version alreadyInstalledPdfArchitectVersion, IEditionProperties editionProperties, string campaign)
        {
            var installCheck = new InstallCheckMetric();
            try
            {
                Logger.Debug("Build InstallCheckMetric from GUI Data");
                installCheck = BuildInstallCheckMetricBase();
                // Component names are listed in a fixed order: PDF Architect, HotFolder, then
                // Images2PDF. The list holds only the selected ones and may be empty.
                installCheck.AdditionalComponents = GetSetupComponents(userInput);
                installCheck.AdvancedSettingsOpened = userInput.UserOpenedAdvancedSettings;
                installCheck.Campaign = campaign;
                installCheck.DeferredLicenseCheck = userInput.DeferLicenseCheck;
                installCheck.Duration = CalculateDuration(startTime);
                // Exit reason, exit status and the current step come from the shared SetupStatus,
                // so they reflect whatever state it holds when Build is called.
                installCheck.ExitReason = setupStatus.ExitReason;
                installCheck.ExitStatus = setupStatus.ExitStatus;
                installCheck.ExitWorkflowStep = setupStatus.CurrentStep;
                installCheck.IsUpdate = setupStatus.IsUpdate;
                installCheck.LanguageIso2LetterCode = userInput.LanguageIso2LetterCode;
                installCheck.PdfArchitectInstalledVersion = alreadyInstalledPdfArchitectVersion;
                // A Major of 9 or higher counts as latest; no installed version is not the latest.
                installCheck.PdfArchitectLatestAlreadyInstalled =
                    alreadyInstalledPdfArchitectVersion?.Major >= 9;
                installCheck.PdfArchitectSecondChance = userInput.PdfArchitectSecondChanceSelection;
                installCheck.PdfArchitectUnselected = !userInput.PdfArchitectIsSelected;
                // The product string is derived from the edition's InstallCheckProductID by the
                // base class.
                installCheck.Product = BaseGetProductString(editionProperties.InstallCheckProductID);
                installCheck.SetupMode = userInput.SetupMode;
                installCheck.SetupType = SetupType.Gui;
                installCheck.Version = _currentVersionHelper.GetApplicationVersion();

                LogInstallCheckMetric(installCheck);
            }
            catch (Exception ex)
            {
                Logger.Error<Exception>("Exception while creating install check metric", ex);
            }

            return installCheck;
        }

        /// <summary>
        /// Returns the elapsed whole seconds since startTime, rounded up. For example, 12.3 seconds
        /// becomes 13, and an exact 12.0 stays 12.
        /// </summary>
        private int CalculateDuration(DateTime startTime)
        {
            try
            {
                var timeSpan = DateTime.Now - startTime;

                // A start time in the future gives a negative value that is rounded toward zero. A
                // span too large for Int32 makes Convert throw, and the catch then returns 0.
                return Convert.ToInt32(Math.Ceiling(timeSpan.TotalSeconds));
            }
            catch
            {
                return 0;
            }
        }

        private List<string> GetSetupComponents(UserInput userInput)
        {
            var components = new List<string>();

            if (userInput.PdfArchitectIsSelected)
            {
                components.Add(ProjectConstants.FeatureConstants.PdfArchitect.Name);
            }

            if (userInput.HotFolderIsSelected)
            {
                components.Add(ProjectConstants.FeatureConstants.HotFolder.Name);
            }
            if (userInput.Images2PdfIsSelected)
            {
                components.Add(ProjectConstants.FeatureConstants.Images2PDF.Name);
            }

            return components;
        }
    }
}
