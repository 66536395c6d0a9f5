using Belrador.Ftdi;
using Prism.Mvvm;
using System.Collections.Generic;
using System.Linq;

namespace Belrador.Common.Modules.Override
{
    /// <summary>
    /// One override entry: when the override switch of the root is on, the instrument opens the
    /// comport the user chose here instead of finding its own. ComportInUse shows the port opened.
    /// </summary>
    public class OverrideItem : BindableBase
    {
        #region Fields

        private bool _IsOverrideEnabled;

        private byte _Comport;

        private byte _ComportInUse;

        #endregion

        #region Constructors

        internal OverrideItem(IOverrideItemParameters parameters)
        {
            Key = parameters.Key;
            DisplayName = parameters.DisplayName;
            BoardNumber = parameters.BoardNumber;
            Channel = parameters.Channel;
            Children = parameters.Children?.Select(q => new OverrideItem(q)).ToList() ?? new List<OverrideItem>();
        }

        #endregion

        #region Properties

        public string Key { get; }

        public string DisplayName { get; }

        public byte? BoardNumber { get; }

        public FtdiChannel? Channel { get; }

        public List<OverrideItem> Children { get; }

        public bool IsOverrideEnabled
        {
            get { return _IsOverrideEnabled; }
            set { SetProperty(ref _IsOverrideEnabled, value); }
        }

        public byte Comport
        {
            get { return _Comport; }
            set { SetProperty(ref _Comport, value); }
        }

        /// <summary>
        /// Written by the instrument after it opened its port; not saved to the file.
        /// </summary>
        public byte ComportInUse
        {
            get { return _ComportInUse; }
            set { SetProperty(ref _ComportInUse, value); }
        }

        #endregion
    }
}
