/*
 * Holds a CanShow flag that ViewToggleCommand sets from its parameter, and disposes that command
 * when the view model is disposed.
 */
using Belrador.MVVM.Commands;
using Belrador.MVVM.ViewModels.Base;
using Prism.Events;
using System;

namespace Belrador.Common.Modules.Navigation.LeftNavBar.ViewModels
{
    public abstract class LeftNavViewToggleViewModelBase : BelradorViewModelBase, IDisposable
    {
        #region Fields

        private bool _CanShow = false;

        #endregion

        #region Constructors

        /// <summary>
        /// Passes a null event aggregator to the base constructor.
        /// </summary>
        public LeftNavViewToggleViewModelBase() : this(null)
        {
        }

        public LeftNavViewToggleViewModelBase(IEventAggregator eventAggregator) : base(eventAggregator)
        {
            ViewToggleCommand = new BelradorCommand(ViewToggleCommandExecute);
        }

        #endregion

        #region Properties

        public bool CanShow
        {
            get { return _CanShow; }
            // Only the command changes CanShow, which starts out false.
            private set { SetProperty(ref _CanShow, value); }
        }

        public BelradorCommand ViewToggleCommand { get; }

        #endregion

        #region Methods

        private void ViewToggleCommandExecute(object obj)
        {
            // The parameter's text must parse as a boolean, such as "True" or "false" in any case;
            // null, "1" or "yes" leave CanShow unchanged.
            if (bool.TryParse(obj?.ToString(), out bool parsed))
                CanShow = parsed;
        }

        #endregion

        #region IDisposable Support

        private bool disposedValue = false;

        protected virtual void Dispose(bool disposing)
        {
            // The flag makes every Dispose call after the first do nothing.
            if (!disposedValue)
            {
                if (disposing)
                {
                    ViewToggleCommand?.Dispose();
                }

                disposedValue = true;
            }
        }

        public void Dispose()
        {
            Dispose(true);
        }
        #endregion
    }
}
