/*
 * Shuts down the standby helper before setup and never blocks setup. Interactive runs start
 * ShutdownAsync without waiting for it. Non-interactive runs call Shutdown with a five-second
 * timeout before returning None.
 */
using taldario.PDFCreator.Setup.Shared;
using taldario.PDFCreator.Setup.Shared.Helper;
using System;

namespace taldario.PDFCreator.Setup.GUI.LaunchConditions;

public class ShutdownPDFCreatorStandbyLaunchCondition : ILaunchCondition
{
    private readonly IPDFCreatorStandbyHelper _pdfCreatorStandbyHelper;

    public ShutdownPDFCreatorStandbyLaunchCondition(IPDFCreatorStandbyHelper pdfCreatorStandbyHelper)
    {
        _pdfCreatorStandbyHelper = pdfCreatorStandbyHelper;
    }

    public ExitReason CheckCondition(bool isInteractive)
    {
        if (isInteractive)
        {
            _pdfCreatorStandbyHelper.ShutdownAsync();
        }
        else
        {
            _pdfCreatorStandbyHelper.Shutdown(TimeSpan.FromSeconds(5));
        }

        return ExitReason.None;
    }
}
