using System.Collections.Generic;
using System.Collections.Specialized;
using System;
using System.Linq;
using System.Threading;
using CalendarService;
using CalendarService.Common;
using CalendarService.DTO;
using Xunit;

namespace BusinessCalendarApp.Tests
{
    /// <summary>
    /// The dues list, the stored page settings, the licence's database copy and the reports,
    /// through the client's classes as their callers use them.
    /// </summary>
    [Collection("Service")]
    public class DuesPrintAndReportJobTests
    {
        public DuesPrintAndReportJobTests()
        {
            CurrentSession.Login("admin", CryptoHelper.ComputeMd5Hash("admin"));
        }

        [Fact]
        public void ImportedDuesReplaceTheStoredOnesAndReloadTheList()
        {
            // What DuesListView does after an import has filled DuesCache (BankSource, PayrollSource).
            DuesService.UpdateDues(new[] { new DuesDTO { Id = -1, CustomerName = "Old Books Ltd", ReferenceNo = "OLD-1", DueDateTime = DateTime.Today } });
            DuesCache.GetInstance().SetDues(new[]
            {
                new DuesDTO { Id = -1, CustomerName = "Mill Lane Traders", ReferenceNo = "INV-7", DueAmount = 120, DueDateTime = DateTime.Today.AddDays(3),
                    DuesSourceType = DuesService.GetDuesSourceTypes(true).First(s => s.DuesSourceName == "SAGE") }
            });
            DuesService.Synchronize();
            DuesService.UpdateDues(DuesCache.GetInstance().GetDues().CopyToArray());
            DuesCache.GetInstance().Load();

            Assert.True(SpinWait.SpinUntil(() => DuesCache.GetInstance().GetDues().Any(d => d.Id > 0), 10000));
            DuesDTO listed = DuesCache.GetInstance().GetDues().Single();
            Assert.Equal(new object[] { "INV-7", 120.0, "SAGE" }, new object[] { listed.ReferenceNo, DuesService.GetDues(listed.Id).DueAmount, listed.DuesSourceType.DuesSourceName });
            Assert.DoesNotContain(DuesService.GetDues(), d => d.ReferenceNo == "OLD-1");

            // As DuesEditWindow saves an opened due: the stored one changes, none is added.
            DuesDTO edited = DuesService.GetDues(listed.Id);
            edited.DueAmount = 95;
            DuesService.UpdateDues(new[] { edited });
            Assert.Equal(95.0, DuesService.GetDues().Single().DueAmount);
        }

        [Fact]
        public void AnEmptyImportClearsTheListOnScreen()
        {
            DuesCache cache = DuesCache.GetInstance();
            cache.SetDues(new[] { new DuesDTO { ReferenceNo = "SHOWN-1" } });
            var actions = new List<NotifyCollectionChangedAction>();
            cache.GetDues().CollectionChanged += (sender, e) => actions.Add(e.Action);

            cache.SetDues(new DuesDTO[0]);

            Assert.Equal(NotifyCollectionChangedAction.Reset, Assert.Single(actions));
        }

        [Fact]
        public void PageSettingsAndTheLicenceCopyAreStoredThroughTheirStores()
        {
            // No print format is stored on a new company file: InvoicePrinter falls back to the default.
            Assert.Null(PageSettingsStore.GetPrintFormat());
            BarCodePageSettings page = PageSettingsStore.LoadBarCodeSetting() ?? new BarCodePageSettings();
            page.PaperType = "Custom";
            page.RowsCount = 6;
            page.ColumnsCount = 3;
            page = PageSettingsStore.SaveBarCodeSetting(page);
            // A second Apply in BarcodeLabelWindow saves the copy the first returned: it updates that row.
            page.RowsCount = 7;
            PageSettingsStore.SaveBarCodeSetting(page);
            DeploymentInfoStore.jj(new DeploymentInfo { LicenseData = "licence text" });

            BarCodePageSettings stored = PageSettingsStore.LoadBarCodeSetting();
            Assert.Equal(new object[] { page.Id, "Custom", 7, 3 }, new object[] { stored.Id, stored.PaperType, stored.RowsCount, stored.ColumnsCount });
            Assert.Equal("licence text", DeploymentInfoStore.jj().LicenseData);
            // The licence folder doesn't exist here, so the copy can't be restored to a file; a copy that isn't a licence counts as none.
            Assert.Equal(LicenseStatus.NotFound, LicenseManager.ReadLicenseState().mu);
        }

        [Fact]
        public void ReportsAreListedAndTheirRowsRead()
        {
            Assert.Contains(ReportService.GetReportList(), r => r.ReportId == PredefinedReport.ItemInventoryReport);

            // One row per item, the seeded ones included.
            Assert.Contains(ReportService.GetReportData(PredefinedReport.ItemInventoryReport).GetRows(null), r => r.Attributes["Item"].Value == "General Product");
        }
    }
}
