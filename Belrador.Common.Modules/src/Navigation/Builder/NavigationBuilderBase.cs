namespace Belrador.Common.Modules.Navigation.Builder
{
    /// <summary>
    /// Builds the navigation of a program in a fixed order: each step may use what the steps
    /// before it built, so a subclass only fills in the steps.
    /// </summary>
    public abstract class NavigationBuilderBase
    {
        #region Methods

        /// <summary>
        /// Processes come first, since view models and left nav entries use them; the left nav
        /// map needs the top nav bar's buttons; Finish runs once everything exists.
        /// </summary>
        public void Build()
        {
            BuildProcessMap();
            BuildViewModelMap();
            BuildTopNavBarViewModel();
            BuildLeftNavBarMap();
            BuildLeftNavBarViewModel();
            BuildTabControlViewModel();
            Finish();
        }

        protected abstract void BuildProcessMap();

        protected abstract void BuildViewModelMap();

        protected abstract void BuildTopNavBarViewModel();

        protected abstract void BuildLeftNavBarMap();

        protected abstract void BuildLeftNavBarViewModel();

        protected abstract void BuildTabControlViewModel();

        /// <summary>
        /// Runs after every build step; does nothing unless overridden.
        /// </summary>
        protected virtual void Finish()
        {
        }

        #endregion
    }
}
