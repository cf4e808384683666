/*
 * Assembles an InstallCheckMetric from the user input, setup status, start time, any installed PDF
 * Architect version, edition properties and campaign.
 */
using System;
using taldario.PDFCreator.Setup.GUI.Workflow;
using taldario.PDFCreator.Setup.Shared;

namespace taldario.PDFCreator.Setup.GUI
{
    public interface IGuiInstallCheckMetricBuilder
    {
        InstallCheckMetric Build(UserInput userInput, SetupStatus setupStatus, DateTime startTime,
            Version alreadyInstalledPdfArchitectVersion, IEditionProperties editionProperties, string campaign);
    }
}
