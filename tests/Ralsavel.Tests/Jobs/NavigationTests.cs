using System.Linq;
using Belrador.Common.Modules.Navigation.LeftNavBar.Button.Base;
using Ralsavel.Infrastructure.Enums;
using Xunit;

namespace Ralsavel.Tests.Jobs
{
    /// <summary>
    /// The top bar, the left bar's settings pages and view toggles, and the tab they show. The bars'
    /// radio and toggle buttons are bound two-way to IsSelected, so a press sets it.
    /// </summary>
    [Collection("Paths")]
    public class NavigationTests
    {
        [Fact]
        public void TopAndLeftBarButtons_ShowTheirSectionAndTab_RememberTheLastPage_AndToggleTheirPanels()
        {
            using var rig = new JobsFixture();
            var top = rig.Navigation.TopNavBarViewModel.Collection;
            var left = rig.Navigation.LeftNavBarViewModel.Collection;
            void Open(string header) => top.Single(q => q.Header == header).IsSelected = true;
            LeftNavButtonBase<Views> Button(string header) => left.OfType<LeftNavButtonBase<Views>>().Single(q => q.HeaderLine1 == header);
            Views Shown() => rig.Navigation.TabControlViewModel.SelectedItem.View;
            // The left-bar section shown, by its first entry.
            string Section() => new[] { "RUN", "PRESSURIZE", "METHODS", "CONFIGURATION" }.Single(q => left.Single(e => e.HeaderLine1 == q).IsVisible);
            Assert.Equal((Views.Sequence, "RUN"), (Shown(), Section()));

            // Each top button shows its own left-bar section only, and its view or default page.
            foreach (var (header, view, entry) in new[] { ("VIEW", Views.Display, "PRESSURIZE"), ("METHOD", Views.Method, "METHODS"), ("SETTINGS", Views.Configuration, "CONFIGURATION") })
            {
                Open(header);
                Assert.Equal(new[] { header }, top.Where(q => q.IsSelected).Select(q => q.Header));
                Assert.Equal((view, entry), (Shown(), Section()));
            }

            var pages = new[] { ("OVERRIDE", Views.Override), ("TEMPERATURES", Views.Temperatures), ("CALIBRATION", Views.UnicardCalibration), ("CONFIGURATION", Views.Configuration), ("ROTARY CAL", Views.TwoWayRotaryValveCalibration) };
            foreach (var (header, view) in pages)
            {
                Button(header).IsSelected = true;
                Assert.Equal(view, Shown());
                Assert.Equal(new[] { header }, pages.Select(q => q.Item1).Where(q => Button(q).IsSelected));
            }

            // Back in SETTINGS, the page chosen last is shown again, not the default one.
            Open("SEQUENCE");
            Assert.Equal(Views.Sequence, Shown());
            Open("SETTINGS");
            Assert.Equal(Views.TwoWayRotaryValveCalibration, Shown());

            // The toggles of one group: pressing one shows its panel and hides the others.
            Open("VIEW");
            var display = rig.Display;
            (bool, bool, bool) CanShow() => (display.PressurizeViewModel.CanShow, display.BackflushViewModel.CanShow, display.DiagnosticsViewModel.CanShow);
            Button("PRESSURIZE").IsSelected = true;
            Assert.Equal((true, false, false), CanShow());
            Button("BACKFLUSH").IsSelected = true;
            Assert.Equal((false, true, false), CanShow());
            Button("DIAGNOSTICS").IsSelected = true;
            Assert.Equal((false, false, true), CanShow());
            Button("DIAGNOSTICS").IsSelected = false;
            Assert.Equal((false, false, false), CanShow());
        }
    }
}
