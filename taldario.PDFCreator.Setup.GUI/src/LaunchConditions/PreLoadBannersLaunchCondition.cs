/*
 * Starts loading banners in the background, using the language code from the default user input,
 * and always lets setup continue.
 */
using taldario.PDFCreator.Setup.GUI.Banners;
using taldario.PDFCreator.Setup.GUI.Workflow;
using taldario.PDFCreator.Setup.Shared;
using System.Threading.Tasks;

namespace taldario.PDFCreator.Setup.GUI.LaunchConditions;

public class PreLoadBannersLaunchCondition : ILaunchCondition
{
    private readonly IBannerManagerFactory _bannerManagerFactory;
    private readonly IUserInputHelper _userInputHelper;

    public PreLoadBannersLaunchCondition(IBannerManagerFactory bannerManagerFactory, IUserInputHelper userInputHelper)
    {
        _bannerManagerFactory = bannerManagerFactory;
        _userInputHelper = userInputHelper;
    }

    public ExitReason CheckCondition(bool isInteractive)
    {
        // The task is started but not awaited. CheckCondition returns None at once, and the banner
        // loading cannot change the exit reason.
        Task.Run(async () =>
        {
            var userInput = _userInputHelper.GenerateDefaultUserInput();
            var bannerManager = _bannerManagerFactory.BuildBannerManager(userInput.LanguageIso2LetterCode);
            await bannerManager.LoadBanners();
        });

        return ExitReason.None;
    }
}
