using System.IO;
using System.Linq;
using Belrador.Common.Modules.Sequence.Enums;
using Belrador.Instruments.AutoSamplers.Rotary.Enums;
using Ralsavel.Infrastructure.Directories;
using Ralsavel.Infrastructure.Enums;
using Ralsavel.Modules.Sequence;
using Xunit;

namespace Ralsavel.Tests.Jobs
{
    /// <summary>
    /// The sequence tab and its left-bar commands (FILE, CUT, COPY, PASTE, FILL &amp; INC,
    /// ADVANCED). Rows are selected as the grid selects them; the method dialog's result is applied
    /// to the row as MethodNameExecute applies it, and the file dialogs' paths go to
    /// SaveToPath/LoadFromPath as their commands hand them on.
    /// </summary>
    [Collection("Paths")]
    public class SequenceEditingTests
    {
        private static void Select(SequenceViewModel vm, params int[] rows)
        {
            for (var i = 0; i < vm.Collection.Count; i++)
                vm.Collection[i].IsSelected = rows.Contains(i);
        }

        [Fact]
        public void NewMethodFillCutPasteAdvanceAndRowEditing_ThenTheSequenceSavesAndLoadsBack()
        {
            using var rig = new JobsFixture();
            var vm = (SequenceViewModel)rig.Tab(Views.Sequence);
            var rows = vm.Collection;
            rows[0].Name = "edited";
            rig.Press("New Sequence");
            Assert.Equal(Enumerable.Range(1, 50).Select(i => i.ToString()), rows.Select(q => q.Name));
            Assert.All(rows, q => Assert.True(q.Status == SequenceStatus.Blank && q.IsEnabled && q.MethodName == string.Empty));

            // Choosing a method queues the row; clearing it puts it back to Blank.
            var method = Path.Combine(Paths.Current.Methods, "A.7032.Method");
            rows[0].MethodName = method;
            Assert.Equal(SequenceStatus.Queued, rows[0].Status);
            rows[0].MethodName = string.Empty;
            Assert.Equal(SequenceStatus.Blank, rows[0].Status);
            rows[0].MethodName = method;
            rows[0].ShortMethodName = "A.7032.Method";

            // Fill & increment: front positions wrap from 16 to 1, back ones from 32 to 17.
            rows[0].Position = E7032Positions.Pos15;
            Select(vm, 0);
            rig.Press("COPY");
            Select(vm, 1, 2, 3);
            rig.Press("FILL & INC");
            rows[4].Position = E7032Positions.Pos31;
            Select(vm, 4);
            rig.Press("COPY");
            Select(vm, 5, 6);
            rig.Press("FILL & INC");
            Assert.Equal(new[] { 15, 16, 1, 2, 31, 32, 17 }, rows.Take(7).Select(q => (int)q.Position));
            Assert.All(rows.Take(4), q => Assert.True(q.MethodName == method && q.Status == SequenceStatus.Queued));

            Select(vm, 3);
            rig.Press("CUT");
            Assert.True(rows[3].Status == SequenceStatus.Blank && rows[3].MethodName == string.Empty);
            Select(vm, 10);
            rig.Press("PASTE");
            Assert.True(rows[10].Position == E7032Positions.Pos2 && rows[10].MethodName == method && rows[10].Status == SequenceStatus.Queued);

            rig.Press("Repeat");
            Assert.Equal(SequenceStatus.Repeat, rows[10].Status);
            rig.Press("Queue");
            Assert.Equal(SequenceStatus.Queued, rows[10].Status);
            rig.Press("Blank");
            Assert.True(rows[10].Status == SequenceStatus.Blank && rows[10].MethodName == string.Empty);
            // A pasted row with no method stays Blank.
            Select(vm, 10);
            rig.Press("COPY");
            Select(vm, 11);
            rig.Press("PASTE");
            Assert.Equal(SequenceStatus.Blank, rows[11].Status);

            rig.Press("Append");
            Select(vm, 2);
            rig.Press("Insert");
            Assert.Equal(52, rows.Count);
            Assert.True(rows[2].Status == SequenceStatus.Blank && rows[3].Position == E7032Positions.Pos1 && rows[51].Status == SequenceStatus.Blank);
            Select(vm, 2, 51);
            rig.Press("Delete");
            Assert.Equal(50, rows.Count);
            Assert.Equal(E7032Positions.Pos1, rows[2].Position);

            var file = Path.Combine(vm.DefaultFolder, "Run." + vm.DefaultExtension);
            Assert.True(vm.SaveToPath(file), vm.FileErrorMessage);
            rig.Press("New Sequence");
            Assert.True(vm.LoadFromPath(file), vm.FileErrorMessage);

            var loaded = vm.Collection;
            Assert.Equal(50, loaded.Count);
            Assert.Equal(new[] { 15, 16, 1, 2, 31, 32, 17 }, loaded.Take(7).Select(q => (int)q.Position));
            Assert.True(loaded[1].MethodName == method && loaded[1].ShortMethodName == "A.7032.Method" && loaded[1].Status == SequenceStatus.Queued);
            // The loaded rows carry the view model's handlers: clearing a method still blanks the row.
            loaded[1].MethodName = string.Empty;
            Assert.Equal(SequenceStatus.Blank, loaded[1].Status);
        }
    }
}
