using Belrador.Common.Modules.Navigation.Builder;
using System.Collections.Generic;
using Xunit;

namespace Ralsavel.Tests.Navigation
{
    public class NavigationBuilderTests
    {
        private sealed class RecordingBuilder : NavigationBuilderBase
        {
            internal List<string> Steps { get; } = new List<string>();

            protected override void BuildProcessMap() => Steps.Add(nameof(BuildProcessMap));
            protected override void BuildViewModelMap() => Steps.Add(nameof(BuildViewModelMap));
            protected override void BuildTopNavBarViewModel() => Steps.Add(nameof(BuildTopNavBarViewModel));
            protected override void BuildLeftNavBarMap() => Steps.Add(nameof(BuildLeftNavBarMap));
            protected override void BuildLeftNavBarViewModel() => Steps.Add(nameof(BuildLeftNavBarViewModel));
            protected override void BuildTabControlViewModel() => Steps.Add(nameof(BuildTabControlViewModel));
            protected override void Finish() => Steps.Add(nameof(Finish));
        }

        [Fact]
        public void Build_CallsEachStepOnceInDependencyOrder()
        {
            var builder = new RecordingBuilder();

            builder.Build();

            Assert.Equal(new[]
            {
                "BuildProcessMap", "BuildViewModelMap", "BuildTopNavBarViewModel", "BuildLeftNavBarMap",
                "BuildLeftNavBarViewModel", "BuildTabControlViewModel", "Finish"
            }, builder.Steps);
        }
    }
}
