using Prism.Events;
using System;
using System.IO;
using System.Linq;
using Xunit;

namespace Ralsavel.Tests.Mvvm
{
    public class IOViewModelBaseTests : IDisposable
    {
        private readonly string _Folder = Path.Combine(Path.GetTempPath(), "mvvm-tests-" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            if (Directory.Exists(_Folder))
                Directory.Delete(_Folder, true);
        }

        [Fact]
        public void SavedModelLoadsBackFromTheDefaultFile()
        {
            var saved = new LevelViewModel(new EventAggregator(), _Folder);
            saved.LoadDefaultFile();
            saved.Level = 4.5;
            saved.Name = "saved";
            Assert.True(saved.RequireSave);

            Assert.True(saved.SaveToDefaultFile());
            Assert.False(saved.RequireSave);
            Assert.NotEmpty(saved.FileSavedAt);

            var aggregator = new EventAggregator();
            var loaded = new LevelViewModel(aggregator, _Folder);
            var subscriber = new LevelSub(aggregator);
            string loadedFile = null;
            loaded.FileLoaded += (s, name) => loadedFile = name;
            loaded.LoadDefaultFile();

            Assert.Equal(4.5, loaded.Level);
            Assert.Equal("saved", loaded.Name);
            Assert.Equal(Path.Combine(_Folder, "Default.Test.Level"), loadedFile);
            Assert.False(loaded.RequireSave);
            Assert.Equal(4.5, subscriber.Level);
        }

        [Fact]
        public void WithoutAFileTheDefaultsAreLoadedAndPublished()
        {
            var aggregator = new EventAggregator();
            var viewModel = new LevelViewModel(aggregator, _Folder);
            var subscriber = new LevelSub(aggregator);
            string loadedFile = null;
            viewModel.FileLoaded += (s, name) => loadedFile = name;

            viewModel.LoadDefaultFile();

            Assert.Equal(1, viewModel.Level);
            Assert.Equal(1, subscriber.Level);
            Assert.Equal(string.Empty, loadedFile);
            Assert.False(viewModel.RequireSave);
        }

        [Theory]
        [InlineData(null)]
        [InlineData("not xml")]
        public void FailedLoadIsReportedAndKeepsTheModel(string content)
        {
            var viewModel = new LevelViewModel(new EventAggregator(), _Folder);
            viewModel.LoadDefaultFile();
            viewModel.Level = 3;
            string path = Path.Combine(_Folder, "broken.Test.Level");
            if (content != null)
            {
                Directory.CreateDirectory(_Folder);
                File.WriteAllText(path, content);
            }

            Assert.False(viewModel.LoadFromPath(path));

            Assert.Contains(path, viewModel.FileErrorMessage);
            Assert.Equal(3, viewModel.Level);
        }

        [Fact]
        public void OutOfRangeValueIsReportedUntilItIsBackInRange()
        {
            var viewModel = new LevelViewModel(new EventAggregator(), _Folder);
            viewModel.LoadDefaultFile();
            int errorsChanged = 0;
            viewModel.ErrorsChanged += (s, e) => { Assert.Equal("Level", e.PropertyName); errorsChanged++; };

            viewModel.Level = 20;
            Assert.True(viewModel.HasErrors);
            Assert.Single(viewModel.GetErrors("Level").Cast<string>());

            viewModel.Name = "other";
            Assert.Equal(1, errorsChanged);

            viewModel.Level = 9;
            Assert.False(viewModel.HasErrors);
            Assert.Equal(2, errorsChanged);
        }
    }
}
