/*
 * Base for launch conditions that need translated messages. The constructor creates the
 * LaunchConditionTranslation once per instance, and subclasses decide the ExitReason in
 * CheckCondition.
 */
using taldario.PDFCreator.Setup.GUI.Translations;
using taldario.PDFCreator.Setup.Shared;
using Translatable;

namespace taldario.PDFCreator.Setup.GUI.LaunchConditions;

public abstract class LaunchConditionBase : ILaunchCondition
{
    protected LaunchConditionTranslation Translation { get; set; }

    protected LaunchConditionBase(ITranslationFactory translationFactory)
    {
        Translation = translationFactory.CreateTranslation<LaunchConditionTranslation>();
    }

    public abstract ExitReason CheckCondition(bool isInteractive);
}
