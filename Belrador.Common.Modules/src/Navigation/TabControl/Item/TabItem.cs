using Prism.Mvvm;

namespace Belrador.Common.Modules.Navigation.TabControl.Item
{
    /// <summary>
    /// The tab of one view: its template is the application resource named after the view plus
    /// "Template", for example view Sequence gives "SequenceTemplate".
    /// </summary>
    public class TabItem<TView> : BindableBase, ITabItem
    {
        #region Fields

        private bool _IsSelected;

        #endregion

        #region Constructors

        public TabItem(TView view, object viewModel)
        {
            View = view;
            ViewModel = viewModel;
            TemplateName = view.ToString() + "Template";
        }

        #endregion

        #region Properties

        public TView View { get; }

        public object ViewModel { get; }

        public string TemplateName { get; }

        public bool IsSelected
        {
            get { return _IsSelected; }
            set { SetProperty(ref _IsSelected, value); }
        }

        #endregion
    }
}
