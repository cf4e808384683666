/*
 * Drives a message overlay with up to three buttons and a cancel command. When a new
 * MessageInteraction arrives, the button labels are taken from the translation according to its
 * MessageOptions, and the middle and right commands re-check whether they may run. Each button
 * turns its position and the current options into a MessageResponse, stores it on the interaction
 * and then calls FinishInteraction.
 */
using taldario.Obsidian;
using taldario.PDFCreator.Setup.Shared.Translations;
using System.Runtime.CompilerServices;
using System.Windows;

namespace taldario.PDFCreator.Setup.GUI.Interactions;

public class MessageViewModel : OverlayViewModelBase<MessageInteraction, MessageViewTranslation>
{
    public override string Title { get; } = "PDFCreator";

    public MessageViewModel(ITranslationUpdater translationUpdater) : base(translationUpdater)
    {
        LeftButtonCommand = new DelegateCommand(LeftButtonExecute);
        // The middle and right commands get CanExecute checks because not every option set uses
        // those buttons. The left and cancel commands get no such check.
        MiddleButtonCommand = new DelegateCommand(MiddleButtonExecute, MiddleButtonCanExecute);
        RightButtonCommand = new DelegateCommand(RightButtonExecute, RightButtonCanExecute);

        CancelCommand = new DelegateCommand(CancelButtonExecute);
    }

    public DelegateCommand CancelCommand { get; }
    
    public DelegateCommand LeftButtonCommand { get; }
    public DelegateCommand MiddleButtonCommand { get; }
    public DelegateCommand RightButtonCommand { get; }
    public string LeftButtonContent { get; set; }
    public string MiddleButtonContent { get; set; }
    public string RightButtonContent { get; set; }

    /// <summary>
    /// The right button means Cancel for every option set that ends in Cancel, and No for YesNo.
    /// Example: YesNoCancel shows Yes, No and Cancel, so the right button is Cancel and No moves to
    /// the middle button.
    /// </summary>
    private void RightButtonExecute(object obj)
    {
        switch (Interaction.Buttons)
        {
            case MessageOptions.MoreInfoCancel:
            case MessageOptions.OKCancel:
            case MessageOptions.RetryCancel:
            case MessageOptions.YesNoCancel:
            case MessageOptions.YesCancel:
                Interaction.Response = MessageResponse.Cancel;
                break;

            case MessageOptions.YesNo:
                Interaction.Response = MessageResponse.No;
                break;
        }
        
        FinishInteraction();
    }

    /// <summary>
    /// The left button reports the first choice of the option set: OK, MoreInfo, Retry or Yes.
    /// </summary>
    private void LeftButtonExecute(object obj)
    {
        switch (Interaction.Buttons)
        {
            case MessageOptions.OK:
            case MessageOptions.OKCancel:
                Interaction.Response = MessageResponse.OK;
                break;

            case MessageOptions.MoreInfoCancel:
                Interaction.Response = MessageResponse.MoreInfo;
                break;

            case MessageOptions.RetryCancel:
                Interaction.Response = MessageResponse.Retry;
                break;

            case MessageOptions.YesNoCancel:
            case MessageOptions.YesNo:
            case MessageOptions.YesCancel:
                Interaction.Response = MessageResponse.Yes;
                break;
        }

        FinishInteraction();
    }
    
    /// <summary>
    /// Only YesNoCancel uses the middle button, and there it means No.
    /// </summary>
    private void MiddleButtonExecute(object obj)
    {
        if (Interaction.Buttons == MessageOptions.YesNoCancel)
        {
            Interaction.Response = MessageResponse.No;
        }

        FinishInteraction();
    }
    
    /// <summary>
    /// The null-conditional makes this false while no interaction is set, so the middle button
    /// starts disabled.
    /// </summary>
    private bool MiddleButtonCanExecute(object obj)
    {
        return Interaction?.Buttons == MessageOptions.YesNoCancel;
    }
    
    /// <summary>
    /// Enabled for every option set except plain OK. While no interaction is set, null != OK is
    /// true, so the button starts enabled.
    /// </summary>
    private bool RightButtonCanExecute(object obj)
    {
        return Interaction?.Buttons != MessageOptions.OK;
    }

    /// <summary>
    /// Runs when a new interaction object is set. The labels are refreshed first, then both
    /// CanExecute states are raised again because they depend on Interaction.Buttons.
    /// </summary>
    protected override void HandleInteractionObjectChanged()
    {
        SetButtonContent(Interaction.Buttons);
        RightButtonCommand.RaiseCanExecuteChanged();
        MiddleButtonCommand.RaiseCanExecuteChanged();
    }
        
    /// <summary>
    /// Chooses labels per option set. A property that a case does not assign keeps its previous
    /// value. All three change notifications are raised afterwards so that the bindings read the
    /// labels again.
    /// </summary>
    private void SetButtonContent(MessageOptions option)
    {
        switch (option)
        {
            case MessageOptions.MoreInfoCancel:
                LeftButtonContent = Translation.MoreInfo;
                RightButtonContent = Translation.Cancel;
                break;

            case MessageOptions.OK:
                LeftButtonContent = Translation.Ok;
                break;

            case MessageOptions.OKCancel:
                LeftButtonContent = Translation.Ok;
                RightButtonContent = Translation.Cancel;
                break;

            case MessageOptions.RetryCancel:
                LeftButtonContent = Translation.Retry;
                RightButtonContent = Translation.Cancel;
                break;

            case MessageOptions.YesNo:
                LeftButtonContent = Translation.Yes;
                RightButtonContent = Translation.No;
                break;

            case MessageOptions.YesNoCancel:
                LeftButtonContent = Translation.Yes;
                RightButtonContent = Translation.Cancel;
                MiddleButtonContent = Translation.No;
                break;

            case MessageOptions.YesCancel:
                LeftButtonContent = Translation.Yes;
                RightButtonContent = Translation.Cancel;
                break;
        }

        RaisePropertyChanged(nameof(RightButtonContent));
        RaisePropertyChanged(nameof(MiddleButtonContent));
        RaisePropertyChanged(nameof(LeftButtonContent));
    }

    /// <summary>
    /// Reports Cancel for every option set, whereas the right button reports No for YesNo.
    /// </summary>
    private void CancelButtonExecute(object obj)
    {
        Interaction.Response = MessageResponse.Cancel;
        FinishInteraction();
    }
}
