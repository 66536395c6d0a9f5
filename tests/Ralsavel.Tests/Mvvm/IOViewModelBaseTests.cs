/*
 * Checks that the IO view model reports a failed load with the file path and keeps the current
 * values, and that an out-of-range value raises ErrorsChanged when it goes out of range and again
 * when it comes back.
 */
using Prism.Events;
using System;
using System.IO;
using System.Linq;
using Xunit;

namespace Ralsavel.Tests.Mvvm
{
    public class IOViewModelBaseTests : IDisposable
    {
        /// <summary>
        /// Each test instance gets its own temporary folder, and Dispose deletes it after the test.
        /// </summary>
        private readonly string _Folder = Path.Combine(Path.GetTempPath(), "mvvm-tests-" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            if (Directory.Exists(_Folder))
                Directory.Delete(_Folder, true);
        }

        [Theory]
        [InlineData(null)]
        [InlineData("not xml")]
        public void FailedLoadIsReportedAndKeepsTheModel(string content)
        {
            // LoadDefaultFile runs first so there is a model whose value of 3 the failed load must
            // leave in place.
            var viewModel = new LevelViewModel(new EventAggregator(), _Folder);
            viewModel.LoadDefaultFile();
            viewModel.Level = 3;
            string path = Path.Combine(_Folder, "broken.Test.Level");
            // With null, no file is written and the load reads a missing file; otherwise the file
            // holds text that is not XML.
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
            // Every ErrorsChanged must name Level, and the counter shows how often it is raised.
            viewModel.ErrorsChanged += (s, e) => { Assert.Equal("Level", e.PropertyName); errorsChanged++; };

            viewModel.Level = 20;
            Assert.True(viewModel.HasErrors);
            Assert.Single(viewModel.GetErrors("Level").Cast<string>());

            // Changing Name does not raise ErrorsChanged, so the count stays at 1.
            viewModel.Name = "other";
            Assert.Equal(1, errorsChanged);

            // 9 is in range, so the error clears and ErrorsChanged is raised a second time.
            viewModel.Level = 9;
            Assert.False(viewModel.HasErrors);
            Assert.Equal(2, errorsChanged);
        }
    }
}
