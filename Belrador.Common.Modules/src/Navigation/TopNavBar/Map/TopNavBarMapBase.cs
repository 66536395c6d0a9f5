using Belrador.Common.Modules.Map.Base;
using Belrador.Common.Modules.Navigation.Maps;
using Belrador.Common.Modules.Navigation.TopNavBar.Enums;
using Belrador.Common.Modules.Navigation.Utils;

namespace Belrador.Common.Modules.Navigation.TopNavBar.Map
{
    /// <summary>
    /// The top nav buttons of a program, one per type, in the order they are registered.
    /// </summary>
    public abstract class TopNavBarMapBase<TView> : GenericMapBase<TopNavButtonType, TopNavButtonParameters<TView>>
    {
        #region Methods

        /// <summary>
        /// A button that shows view when it is selected; registered in NavigationMap as a
        /// navigation of view.
        /// </summary>
        protected void RegisterButtonToView(TopNavButtonType type, TView view, string header, string headerLine2 = null, bool isDefaultSelected = false, bool isRightAligned = false)
        {
            var parameters = Register(type, header, headerLine2, isDefaultSelected, isRightAligned);
            parameters.HasView = true;
            parameters.View = view;

            NavigationMap<TView>.Instance.Add(view, parameters.UniqueId);
        }

        /// <summary>
        /// A button that only opens its section of the left nav bar.
        /// </summary>
        protected void RegisterButton(TopNavButtonType type, string header, string headerLine2 = null, bool isDefaultSelected = false, bool isRightAligned = false)
            => Register(type, header, headerLine2, isDefaultSelected, isRightAligned);

        private TopNavButtonParameters<TView> Register(TopNavButtonType type, string header, string headerLine2, bool isDefaultSelected, bool isRightAligned)
        {
            var parameters = new TopNavButtonParameters<TView>
            {
                UniqueId = GlobalGuidPool.Instance.GetNextUniqueGuid(),
                ButtonType = type,
                Header = header,
                HeaderLine2 = headerLine2,
                IsDefaultSelected = isDefaultSelected,
                IsRightAligned = isRightAligned
            };

            AddMapItem(type, parameters);

            return parameters;
        }

        #endregion
    }
}
