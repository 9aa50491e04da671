using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using FileFormat = Sellaza.Welletro.Common.Constants.FileFormat;
using Sellaza.Welletro.DocumentHandler.DocReaderImpl;
using Xunit;
using ZalroRix.InkassoApp;
using ZalroRix.InkassoApp.Enums;
using ZalroRix.InkassoApp.Services;
using ZalroRix.InkassoApp.ViewModelDtos;
using ZalroRix.InkassoApp.ViewModels;
using ZalroRix.InkassoDatabase;
using ZalroRix.InkassoDatabase.Interfaces;
using UserLanguage = ZalroRix.Shared.Core.Constants.UserLanguage;

namespace ZalroRix.Inkasso.Tests
{
    /// <summary>
    /// InkassoApp's start as App.OnStartup runs it (without its window), then its two order lists on the database it prepared.
    /// PrepareDatabase itself names WPF's MessageBox, which Mono does not have: its migration step is run as it runs it.
    /// </summary>
    public class InkassoAppFixture
    {
        public string DataPath { get; }
        public string RootDataPath { get; }
        public bool Prepared { get; }

        public InkassoAppFixture()
        {
            RootDataPath = InkassoDatabaseTests.NewFolder();
            DataPath = Path.Combine(RootDataPath, "Mandant1");
            Directory.CreateDirectory(DataPath);

            ApplicationContext.Initialize(UserLanguage.German, RootDataPath, DataPath, "PayMaker", "Mandant 1");
            Prepared = IoCContainer.Resolve<IDatabaseMigrationManager>().MigrateAsync().Result;

            var today = DateTime.Today;
            using (var repo = InkassoDatabaseTests.Repository(DatabaseContext.DefaultSqliteDatabase))
            {
                repo.AddAsync(InkassoDatabaseTests.Order("Anna Muster", "CHF", 10m, today.AddDays(10))).Wait();
                repo.AddAsync(InkassoDatabaseTests.Order("Beat Beispiel", "EUR", 20m, today.AddDays(10))).Wait();
                repo.AddAsync(InkassoDatabaseTests.Order("Paid Payer", "CHF", 30m, today.AddDays(-40), today.AddDays(-50), 30m, today.AddDays(-35))).Wait();
                repo.AddAsync(InkassoDatabaseTests.Order("Part Payer", "CHF", 40m, today.AddDays(-40), today.AddDays(-50), 15m, today.AddDays(-35))).Wait();
                repo.AddAsync(InkassoDatabaseTests.Order("Late Payer", "CHF", 50m, today.AddDays(-5), today.AddDays(-20))).Wait();
                repo.SaveAsync().Wait();
            }
        }
    }

    public class InkassoAppTests : IClassFixture<InkassoAppFixture>
    {
        private readonly InkassoAppFixture _app;

        public InkassoAppTests(InkassoAppFixture app)
        {
            _app = app;
        }

        [Fact]
        public void Start_PreparesInkassoSqliteInTheMandatorFolderAndTheLogFolder()
        {
            Assert.True(_app.Prepared);
            Assert.Equal(Path.Combine(_app.DataPath, "Inkasso.sqlite"), DatabaseContext.DefaultSqliteDatabase);
            Assert.True(File.Exists(DatabaseContext.DefaultSqliteDatabase));
            Assert.True(Directory.Exists(Path.Combine(_app.RootDataPath, "Support")));
            Assert.Equal("Mandant 1", ApplicationContext.Current.MandatorName);
        }

        [Fact]
        public async Task PendingList_FiltersByCurrencyAndDeletesTheSelectedOrders()
        {
            var viewModel = IoCContainer.Resolve<PendingLsvOrderListViewModel>();
            Assert.Equal(new[] { "Anna Muster", "Beat Beispiel" }, viewModel.PendingLsvOrders.Select(o => o.Payer.Split(',')[0]));
            Assert.Equal("Anna Muster,8000 Zürich", viewModel.PendingLsvOrders[0].Payer.Replace(", ", ","));

            viewModel.SelectedCurrencyFilterOption = viewModel.CurrencyFilterOptions.Single(o => o.Currency == LSVCurrency.EUR);
            var eurOrder = Assert.Single(viewModel.PendingLsvOrders);
            Assert.Equal("EUR", eurOrder.Currency);

            Assert.False(viewModel.DeleteCommand.CanExecute(null));
            viewModel.SelectionChangedCommand.Execute(new List<PendingLsvOrderViewModelDto> { eurOrder });
            Assert.True(viewModel.DeleteCommand.CanExecute(null));
            viewModel.DeleteCommand.Execute(null);

            Assert.Empty(viewModel.PendingLsvOrders);
            Assert.False(viewModel.DeleteCommand.CanExecute(null));
            using (var repo = InkassoDatabaseTests.Repository(DatabaseContext.DefaultSqliteDatabase))
            {
                Assert.DoesNotContain(await repo.GetAllLsvOrdersAsync(), o => o.Id == eurOrder.Id);
            }
        }

        [Fact]
        public void CreatedList_ShowsEachOrdersStatusAndFiltersByIt()
        {
            var viewModel = IoCContainer.Resolve<CreatedLsvOrderListViewModel>();
            var statusByPayer = viewModel.CreatedLsvOrders.ToDictionary(o => o.Payer.Split(',')[0], o => o.Status);
            Assert.Equal(LSVStatus.Paid, statusByPayer["Paid Payer"]);
            Assert.Equal(LSVStatus.PartiallyPaid, statusByPayer["Part Payer"]);
            Assert.Equal(LSVStatus.Overdue, statusByPayer["Late Payer"]);
            Assert.Null(viewModel.CreatedLsvOrders.Single(o => o.Status == LSVStatus.Overdue).AmountPaid);

            viewModel.SelectedStatusFilterOption = viewModel.StatusFilterOptions.Single(o => o.Status == LSVFilterStatus.PartiallyPaid);
            Assert.Equal(15m, Assert.Single(viewModel.CreatedLsvOrders).AmountPaid);

            viewModel.SelectedStatusFilterOption = viewModel.StatusFilterOptions.Single(o => o.Status == LSVFilterStatus.PendingOrOverDue);
            Assert.Equal(LSVStatus.Overdue, Assert.Single(viewModel.CreatedLsvOrders).Status);
        }

        [Fact]
        public void PaymentFile_IsrRecordsOfAV11FileReachTheImporter()
        {
            // One ISR credit record and its total record, as the import reads them after its file dialog.
            const string credit = "002" + "010001628" + "000000000000000000012345676" + "0000012550" + "0000000001" + "261201" + "261201" + "261202" + "000000000" + "0" + "         " + "0000";
            const string total = "999" + "010001628" + "999999999999999999999999999" + "000000012550" + "000000000001" + "261202" + "000000000" + "000000000" + "             ";
            var file = new MemoryStream(Encoding.ASCII.GetBytes(credit + "\r\n" + total + "\r\n"));

            Assert.Equal(FileFormat.Isr5, ReaderFactory.GetFileType(file).Format);
            file.Seek(0, SeekOrigin.Begin);
            var importer = new IsrImporter();
            ReaderFactory.GetReaderIsr(FileFormat.Isr5, importer).ReadStream(file, false);

            Assert.Single(importer.Records);
        }
    }
}
