/*
 * Test types for the MVVM layer: a two-property file model, its change event and arguments, a
 * publisher and a subscriber for that event, and a file view model over the model. Whenever the
 * view model's model is replaced, it hands the new model to its publisher. Each PropertyChanged
 * the publisher raises is validated by name on the view model and marks the file as needing a
 * save. The subscriber counts every change callback it gets before passing it to its base.
 */
using Belrador.MVVM.Events;
using Belrador.MVVM.Interfaces;
using Belrador.MVVM.Models;
using Belrador.MVVM.Models.Base;
using Belrador.MVVM.ViewModels.Base;
using Prism.Events;
using Prism.Mvvm;
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace Ralsavel.Tests.Mvvm
{
    /// <summary>
    /// A file model such as the program's configuration model.
    /// </summary>
    public class LevelModel : BindableBase, IFileModel<LevelModel>, IShallowCloneable<LevelModel>
    {
        private double _Level;
        private string _Name;

        public double Level
        {
            get => _Level;
            // Prism's SetProperty stores the value and raises PropertyChanged only when the value
            // differs, so setting the same Level twice raises one notification.
            set => SetProperty(ref _Level, value);
        }

        public string Name
        {
            get => _Name;
            set => SetProperty(ref _Name, value);
        }

        public void SetDefaultValues()
        {
            // Defaults go through the properties, so each value that changes raises
            // PropertyChanged.
            Level = 1;
            Name = "default";
        }

        /// <summary>
        /// MemberwiseClone copies both fields as they stand, and the Name string is shared with the
        /// original.
        /// </summary>
        public LevelModel ShallowClone() => (LevelModel)MemberwiseClone();
    }

    public class LevelChangedEvent : PubSubEvent<LevelChangedEventArgs>
    {
    }

    public class LevelChangedEventArgs : GenericChangedEventArgs<object>
    {
    }

    public sealed class LevelPub : DataModelPublisher<LevelModel, LevelChangedEvent, LevelChangedEventArgs, object>
    {
        public LevelPub(IEventAggregator eventAggregator) : base(eventAggregator)
        {
            // Rebroadcast is switched on in the constructor, before any model is handed to the
            // publisher.
            EnableOnPropertyChangedRebroadcast();
        }
    }

    public sealed class LevelSub : DataModelSubscriber<LevelModel, LevelChangedEvent, LevelChangedEventArgs, object>
    {
        public LevelSub(IEventAggregator eventAggregator) : base(eventAggregator, true)
        {
        }

        public int Received { get; private set; }

        public void Subscribe() => SubscribeToEvents();

        protected override void OnChangeCallBack(LevelChangedEventArgs e)
        {
            // The count goes up before the base handling runs, so it counts every callback that
            // arrives.
            Received++;
            base.OnChangeCallBack(e);
        }
    }

    /// <summary>
    /// Wired as the program's ConfigurationViewModel: the model is published, and each published
    /// change is validated and marks the file unsaved.
    /// </summary>
    public sealed class LevelViewModel : IOViewModelBase<LevelModel>
    {
        private LevelModel _Model;
        private readonly LevelPub _Publisher;

        public LevelViewModel(IEventAggregator eventAggregator, string folder)
        {
            DefaultExtension = "Test.Level";
            DefaultFolder = folder;
            // The field is set directly rather than through Model, because that setter calls
            // _Publisher, which is still null at this point.
            _Model = new LevelModel();
            _Publisher = new LevelPub(eventAggregator);
            // Level and Name have the same names as the model's properties, so the name in each
            // notification also names the view model property to validate.
            _Publisher.PropertyChanged += (s, e) =>
            {
                ValidateProperty(e.PropertyName);
                RequireSave = true;
            };
        }

        /// <summary>
        /// The DataAnnotations range is inclusive: 0.0 and 9.0 pass, and 9.5 does not.
        /// </summary>
        [Range(0.0, 9.0)]
        public double Level
        {
            get => Model.Level;
            set => Model.Level = value;
        }

        public string Name
        {
            get => Model.Name;
            set => Model.Name = value;
        }

        protected override LevelModel Model
        {
            get => _Model;
            set
            {
                // Publishing stops before the field changes and restarts with the new value, so
                // the publisher moves from the old model to the new one in step with the field.
                _Publisher.StopPublishing();
                _Model = value;
                _Publisher.StartPublishing(value);
            }
        }

        protected override void SetModelDefaultValues()
        {
            // A null model is replaced through the setter first, so publishing starts for it
            // before its defaults are set.
            if (Model == null)
                Model = new LevelModel();

            Model.SetDefaultValues();
        }
    }
}
