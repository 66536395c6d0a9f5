/*
 * Provides a bindable, read-only pair of display label and value for drop-down options.
 */
using Prism.Mvvm;

namespace Belrador.IMS.Models.DropDownOptions.OptionModels.Base
{
    public abstract class OptionModelBase<TValue> : BindableBase
    {
        private readonly string _DisplayName;

        private readonly TValue _Value;

        /// <summary>
        /// The parameterless form labels the option "Default" and gives it the type's default
        /// value, such as the zero-valued member for an enum.
        /// </summary>
        public OptionModelBase()
        {
            _DisplayName = "Default";
            _Value = default(TValue);
        }

        public OptionModelBase(string displayName, TValue value)
        {
            _DisplayName = displayName;
            _Value = value;
        }

        public string DisplayName
        {
            get { return _DisplayName; }
        }

        public TValue Value
        {
            get { return _Value; }
        }
    }
}
