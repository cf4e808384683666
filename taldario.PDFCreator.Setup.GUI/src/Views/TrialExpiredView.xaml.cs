namespace taldario.PDFCreator.Setup.GUI.Views
{
    public partial class TrialExpiredView
    {
        public TrialExpiredView()
        {
            InitializeComponent();
        }
    }
}
