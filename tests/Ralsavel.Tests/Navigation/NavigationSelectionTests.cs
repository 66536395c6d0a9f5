using Belrador.Common.Modules.Navigation.LeftNavBar.Button.Base;
using Belrador.Common.Modules.Navigation.LeftNavBar.Item.Base;
using Belrador.Common.Modules.Navigation.LeftNavBar.Item.ItemContainer;
using Belrador.Common.Modules.Navigation.LeftNavBar.Map;
using Belrador.Common.Modules.Navigation.LeftNavBar.ViewModels;
using Belrador.Common.Modules.Navigation.Maps;
using Belrador.Common.Modules.Navigation.TabControl.Map;
using Belrador.Common.Modules.Navigation.TopNavBar.Button;
using Belrador.Common.Modules.Navigation.TopNavBar.Enums;
using Belrador.Common.Modules.Navigation.TopNavBar.Map;
using Belrador.Common.Modules.Navigation.TopNavBar.ViewModels;
using Belrador.Common.Modules.Navigation.Utils;
using Belrador.Common.Modules.TabControl.ViewModels;
using Prism.Events;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Xunit;

namespace Ralsavel.Tests.Navigation
{
    /// <summary>
    /// A small program: SEQUENCE shows its own view; SETTINGS opens two pages in one group,
    /// the first the default, each with its own FILE command; VIEW holds two toggles in a group.
    /// </summary>
    public class NavigationSelectionTests
    {
        public enum TestView { Sequence, Display, PageOne, PageTwo, ToggleOne, ToggleTwo }

        private sealed class RecordingCommand : ICommand
        {
            internal List<object> Parameters { get; } = new List<object>();
            public event EventHandler CanExecuteChanged { add { } remove { } }
            public bool CanExecute(object parameter) => true;
            public void Execute(object parameter) => Parameters.Add(parameter);
        }

        private sealed class TestTopNavBarMap : TopNavBarMapBase<TestView>
        {
            internal TestTopNavBarMap()
            {
                RegisterButtonToView(TopNavButtonType.Sequence, TestView.Sequence, "SEQUENCE", null, true);
                RegisterButtonToView(TopNavButtonType.Display, TestView.Display, "VIEW");
                RegisterButton(TopNavButtonType.Settings, "SETTINGS", null, false, true);
            }
        }

        private sealed class TestProcessMap : ProcessMapBase<int> { }

        private sealed class TestViewModelMap : ViewModelMapBase<TestView>
        {
            internal TestViewModelMap()
            {
                foreach (TestView view in Enum.GetValues(typeof(TestView)))
                    AddMapItem(view, view.ToString() + "ViewModel");
            }
        }

        private sealed class TestTabItemViewMap : TabItemViewMapBase<TestView>
        {
            internal TestTabItemViewMap()
            {
                MapViewToTabItem(TestView.Sequence);
                MapViewToTabItem(TestView.Display);
                MapViewToTabItem(TestView.PageOne);
                MapViewToTabItem(TestView.PageTwo);
            }
        }

        private sealed class TestLeftNavBarMap : LeftNavBarMapBase<int, TestView>
        {
            internal TestLeftNavBarMap(TopNavBarMapBase<TestView> topNavBarMap, ICommand toggleOne, ICommand toggleTwo)
                : base(new TestProcessMap(), new TestViewModelMap(), topNavBarMap)
            {
                var settings = GetNewTopNavChildSectionFactory(TopNavButtonType.Settings);
                var pagesGroupId = GlobalGuidPool.Instance.GetNextUniqueGuid();
                var file = settings.CreateItemContainer("FILE");
                var fileItems = new List<ILeftNavBarItemParameters>();
                foreach (var (view, isDefault) in new[] { (TestView.PageOne, true), (TestView.PageTwo, false) })
                {
                    var page = settings.CreateNavigation(view, pagesGroupId, view.ToString(), false, null, isDefault);
                    AddMapItem(page);
                    fileItems.Add(GetNewLeftNavChildSectionFactory(page.UniqueId).CreateSubCommand(new RecordingCommand(), "Save " + view));
                }
                file.AddChildren(fileItems);
                AddMapItem(file);

                var display = GetNewTopNavChildSectionFactory(TopNavButtonType.View);
                var togglesGroupId = GlobalGuidPool.Instance.GetNextUniqueGuid();
                AddMapItem(display.CreateViewToggleCommand(TestView.ToggleOne, "ONE", toggleOne, togglesGroupId));
                AddMapItem(display.CreateViewToggleCommand(TestView.ToggleTwo, "TWO", toggleTwo, togglesGroupId));
            }
        }

        private sealed class TestTopNavBarViewModel : TopNavBarViewModelBase<TestView>
        {
            internal TestTopNavBarViewModel(IEventAggregator ea, TopNavBarMapBase<TestView> map) : base(ea, map) { }
        }

        private sealed class TestLeftNavBarViewModel : LeftNavBarViewModelBase<TestView>
        {
            internal TestLeftNavBarViewModel(IEventAggregator ea, TestLeftNavBarMap map, IEnumerable<TopNavButton<TestView>> buttons) : base(ea, map, buttons) { }
        }

        private sealed class TestTabControlViewModel : TabControlViewModelBase<TestView>
        {
            internal TestTabControlViewModel(IEventAggregator ea, TestViewModelMap map) : base(ea, new TestTabItemViewMap(), map) { }
        }

        private readonly RecordingCommand _ToggleOne = new RecordingCommand();
        private readonly RecordingCommand _ToggleTwo = new RecordingCommand();
        private readonly TestTopNavBarViewModel _Top;
        private readonly TestLeftNavBarViewModel _Left;
        private readonly TestTabControlViewModel _Tabs;

        public NavigationSelectionTests()
        {
            var ea = new EventAggregator();
            var topMap = new TestTopNavBarMap();
            _Top = new TestTopNavBarViewModel(ea, topMap);
            _Left = new TestLeftNavBarViewModel(ea, new TestLeftNavBarMap(topMap, _ToggleOne, _ToggleTwo), _Top.Collection);
            _Tabs = new TestTabControlViewModel(ea, new TestViewModelMap());
            _Top.SelectDefaultSelectedButton();
        }

        private TopNavButton<TestView> Top(string header) => _Top.Collection.Single(q => q.Header == header);

        private LeftNavButtonBase<TestView> Left(TestView view) => _Left.Collection.OfType<LeftNavButtonBase<TestView>>().Single(q => q.View.Equals(view));

        private LeftNavBarItemBase FileCommand(TestView view)
            => _Left.Collection.OfType<LeftNavBarItemContainer>().Single().Collection.Single(q => q.HeaderLine1 == "Save " + view);

        [Fact]
        public void TopButtons_AreExclusive_AndAViewButtonShowsItsTab()
        {
            Assert.True(Top("SEQUENCE").IsSelected);
            Assert.Equal(TestView.Sequence, _Tabs.SelectedItem.View);
            Assert.Equal("SequenceTemplate", _Tabs.SelectedItem.TemplateName);
            Assert.Equal("SequenceViewModel", _Tabs.SelectedItem.ViewModel);

            Top("VIEW").IsSelected = true;

            Assert.False(Top("SEQUENCE").IsSelected);
            Assert.Equal(TestView.Display, _Tabs.SelectedItem.View);
            Assert.True(Left(TestView.ToggleOne).IsVisible);
            Assert.False(Left(TestView.PageOne).IsVisible);
        }

        [Fact]
        public void OpeningASection_SelectsItsDefaultPage_ThenRemembersThePageChosen()
        {
            Top("SETTINGS").IsSelected = true;

            Assert.True(Left(TestView.PageOne).IsSelected);
            Assert.Equal(TestView.PageOne, _Tabs.SelectedItem.View);
            Assert.True(FileCommand(TestView.PageOne).IsVisible);
            Assert.False(FileCommand(TestView.PageTwo).IsVisible);

            Left(TestView.PageTwo).IsSelected = true;

            Assert.False(Left(TestView.PageOne).IsSelected);
            Assert.Equal(TestView.PageTwo, _Tabs.SelectedItem.View);
            Assert.True(FileCommand(TestView.PageTwo).IsVisible);
            Assert.False(FileCommand(TestView.PageOne).IsVisible);

            Top("SEQUENCE").IsSelected = true;
            Assert.False(Left(TestView.PageTwo).IsVisible);
            Top("SETTINGS").IsSelected = true;

            Assert.Equal(TestView.PageTwo, _Tabs.SelectedItem.View);
            Assert.False(Left(TestView.PageOne).IsSelected);
        }

        [Fact]
        public void ViewToggles_RunTheirCommandWithTheirState_AndDeselectTheirGroup()
        {
            Top("VIEW").IsSelected = true;

            Left(TestView.ToggleOne).IsSelected = true;
            Left(TestView.ToggleTwo).IsSelected = true;

            Assert.Equal(new object[] { true, false }, _ToggleOne.Parameters);
            Assert.Equal(new object[] { true }, _ToggleTwo.Parameters);
            Assert.Equal(TestView.Display, _Tabs.SelectedItem.View);
        }
    }
}
