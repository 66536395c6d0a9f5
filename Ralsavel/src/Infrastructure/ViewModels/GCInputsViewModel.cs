/*
 * Exposes the GC ready inputs IsGCReadyA and IsGCReadyB of the 7032D interface as booleans. Each
 * is read on every access from the same-named component held by the base view model, which is
 * typed to GC input events.
 */
using Belrador.Instruments.AutoSamplers.Rotary.Interfaces.E7032D;
using Belrador.SL2.ViewModels.Base;
using Belrador.SLX.Events;
using Prism.Events;

namespace Ralsavel.Infrastructure.ViewModels
{
	public class GCInputsViewModel : ComponentsViewModelBase<GCInEvent, GCInEventArgs, bool>, I7032DGCInputs
	{
		#region Constructors

		public GCInputsViewModel() : base()
		{ if (IsDesignTime) { } }

		public GCInputsViewModel(IEventAggregator eventAggregator) : base(eventAggregator, typeof(I7032DGCInputs), false, 0)
        { if (IsDesignTime) { } }
        #endregion

        #region Properties

        public bool IsGCReadyA => GetComponent("IsGCReadyA").Value;
        public bool IsGCReadyB => GetComponent("IsGCReadyB").Value;

		

		#endregion
	}
}
