using Ralsavel.Modules.Sequence;
using Telerik.Reporting;

namespace Ralsavel.Controls
{
    partial class SequenceReport
    {
        internal ObjectDataSource objectDataSource1;
        private PageHeaderSection pageHeaderSection1;
        private DetailSection detailSection1;

        /// <summary>
        /// The page header holds the column titles and the detail section one text box per
        /// column, read from the rows that SequenceObjectDataSource.GetSequenceData returns.
        /// </summary>
        private void InitializeComponent()
        {
            objectDataSource1 = new ObjectDataSource
            {
                DataSource = typeof(SequenceObjectDataSource),
                DataMember = "GetSequenceData"
            };
            objectDataSource1.Parameters.Add(new ObjectDataSourceParameter("obj", typeof(SequenceModel), null));

            pageHeaderSection1 = new PageHeaderSection { Name = "pageHeaderSection1" };
            pageHeaderSection1.Items.AddRange(new ReportItemBase[]
            {
                new TextBox { Name = "headerName", Value = "Name" },
                new TextBox { Name = "headerStatusString", Value = "Status" },
                new TextBox { Name = "headerShortMethodName", Value = "Method" },
                new TextBox { Name = "headerPositionDisplay", Value = "Position" },
                new TextBox { Name = "headerAmountInj", Value = "Amount" },
                new TextBox { Name = "headerInjectTimeString", Value = "Inject Time" },
                new TextBox { Name = "headerStartTimeString", Value = "Start" },
                new TextBox { Name = "headerEndTimeString", Value = "End" },
                new TextBox { Name = "headerError", Value = "Error" },
                new TextBox { Name = "headerWarnings", Value = "Warnings" }
            });

            detailSection1 = new DetailSection { Name = "detailSection1" };
            detailSection1.Items.AddRange(new ReportItemBase[]
            {
                new TextBox { Name = "textName", Value = "= Fields.Name" },
                new TextBox { Name = "textStatusString", Value = "= Fields.StatusString" },
                new TextBox { Name = "textShortMethodName", Value = "= Fields.ShortMethodName" },
                new TextBox { Name = "textPositionDisplay", Value = "= Fields.PositionDisplay" },
                new TextBox { Name = "textAmountInj", Value = "= Fields.AmountInj" },
                new TextBox { Name = "textInjectTimeString", Value = "= Fields.InjectTimeString" },
                new TextBox { Name = "textStartTimeString", Value = "= Fields.StartTimeString" },
                new TextBox { Name = "textEndTimeString", Value = "= Fields.EndTimeString" },
                new TextBox { Name = "textError", Value = "= Fields.Error" },
                new TextBox { Name = "textWarnings", Value = "= Fields.Warnings" }
            });

            Items.AddRange(new ReportItemBase[] { pageHeaderSection1, detailSection1 });
            DataSource = objectDataSource1;
            Name = "SequenceReport";
        }
    }
}
