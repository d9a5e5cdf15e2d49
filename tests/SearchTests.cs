using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using Altium.SDK.Interfaces;
using SCH;
using Xunit;

namespace SDKSupplier.Tests
{
    /// <summary>The replacement item service, on a free loopback port.</summary>
    public sealed class ArrowServerFixture : IDisposable
    {
        /// <summary>
        /// Stopping this listener ends the server's accept loop, which runs only while the listener
        /// is listening.
        /// </summary>
        private readonly HttpListener listener;

        public ArrowServerFixture()
        {
            Port = FreePort();
            listener = ArrowServer.Program.Start(Port);
        }

        public int Port { get; private set; }

        /// <summary>
        /// Binding to port 0 lets the system pick a free port, which is read and released again so
        /// a server can bind to it.
        /// </summary>
        public static int FreePort()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        public void Dispose()
        {
            listener.Stop();
        }
    }

    /// <summary>
    /// One server is shared by every test in the class. Each test gets its own instance, so reports
    /// begin empty.
    /// </summary>
    public class SearchTests : HostTest, IClassFixture<ArrowServerFixture>, ISearchListener
    {
        /// <summary>
        /// Holds each report's name with its values, in arrival order.
        /// </summary>
        private readonly List<KeyValuePair<string, object[]>> reports = new List<KeyValuePair<string, object[]>>();
        private readonly SupplierSearchHandler handler;

        public SearchTests(ArrowServerFixture server)
        {
            UseServerOn(server.Port);
            handler = Load().GetSearchHandler();
            handler.Listener = this;
        }

        void ISearchListener.Report(uint handle, string report, object[] values)
        {
            reports.Add(new KeyValuePair<string, object[]>(report, values));
        }

        private IEnumerable<string> Reported { get { return reports.Select(r => r.Key); } }

        private static void UseServerOn(int port)
        {
            // The variable is process-wide, so it applies to every search that runs after it is
            // set. The two placeholders are left for the plug-in to fill.
            Environment.SetEnvironmentVariable("ARROW_DOMAIN_URL", "http://127.0.0.1:" + port + "/itemservice/{0}/en/{1}?");
        }

        [Fact]
        public void KeywordSearch_ReportsStatisticsEachResultAndTheEnd_WithTheMappedPart()
        {
            // Expects two records for "texas", and both come in this answer because 10 rows are
            // asked for.
            var results = handler.SearchByKeyword("texas", 10, 0, null, null, null, 1);

            // Statistics come before any result, there is one SearchResult per part, and the end
            // marker comes last. A keyword search raises no SearchCompleted.
            Assert.Equal(new[] { "SearchStatistics", "SearchResult", "SearchResult", "EndSearchByKeyWord" }, Reported);
            var statistics = (SupplierSearchStatistics)reports[0].Value[0];
            Assert.Equal(new[] { 2, 2 }, new[] { statistics.RecordCount, statistics.SearchResultCount });
            var part = results.Results[0];
            // The reported part is the same object that is returned, not an equal copy.
            Assert.Same(part, reports[1].Value[0]);
            Assert.Equal(new[] { "Operational Amplifiers", "LM358DR", "Texas Instruments", "V36:1790_06515371", "USD" },
                new[] { part.Category, part.ManufacturerPartNumber, part.ManufacturerName, part.SupplierPartNumber, part.Currency });
            // 42500 is 12500 + 30000, the sum of the two availability quantities checked on the
            // next line.
            Assert.Equal(42500, part.QuantityOnHand);
            Assert.Equal(new[] { "In Stock=12500", "Factory Stock=30000" }, part.Availability.Select(a => a.Key + "=" + a.Value));
            Assert.Equal(new[] { "ID=1203450", "Package Quantity=2500" }, part.Parameters.Select(p => p.Key + "=" + p.Value));
            Assert.Equal(new[] { "1=0.29", "100=0.17", "2500=0.11" }, part.Pricing.Select(p => p.Key + "=" + p.Value));
            Assert.EndsWith("/cart?pkey=V36:1790_06515371", Assert.Single(part.SupportingDocuments));
            Assert.Equal("eurohs: Compliant\r\ncnrohs: Compliant", part.RoHS);
        }

        [Fact]
        public void KeywordSearch_FromAStartRecord_GetsTheNextPage()
        {
            // With rows 1 and start 1, the server skips one match and takes one. RecordCount stays
            // at the full 2, while SearchResultCount is 1.
            var results = handler.SearchByKeyword("texas", 1, 1, null, null, null, 1);
            Assert.Equal(new[] { 2, 1 }, new[] { results.Statistics.RecordCount, results.Statistics.SearchResultCount });
            Assert.Equal("NE555DR", Assert.Single(results.Results).ManufacturerPartNumber);
        }

        [Fact]
        public void ManufacturerPartNumberSearch_FindsThePart()
        {
            // A lower-case query still finds the upper-case part number.
            var results = handler.SearchByManufacturerPartNumber("atmega328p-au", 2);
            Assert.Equal("ATMEGA328P-AU", Assert.Single(results.Results).ManufacturerPartNumber);
        }

        [Fact]
        public void SupplierPartNumberSearch_ReportsThePartAndCompletion_OrPartNotFound()
        {
            var part = handler.SearchBySupplierPartNumber("V72:2272_06385711", null, 3);
            Assert.Equal("ATMEGA328P-AU", part.ManufacturerPartNumber);
            Assert.Equal(new[] { "SearchResult", "SearchCompleted" }, Reported);
            // SearchCompleted carries true for a search that finished.
            Assert.Equal(true, reports[1].Value[0]);

            reports.Clear();
            // For an unknown supplier part number, the search returns null and raises only
            // SearchPartNotFound, with the supplier name and the number.
            Assert.Null(handler.SearchBySupplierPartNumber("V00:0000_00000000", null, 4));
            var notFound = Assert.Single(reports);
            Assert.Equal("SearchPartNotFound", notFound.Key);
            Assert.Equal(new object[] { "Arrow", "V00:0000_00000000" }, notFound.Value);
        }

        [Fact]
        public void Search_SendsTheUserNameAndPasswordEnteredOnTheOptionsPage()
        {
            var supplier = Load();
            var page = supplier.GetOptionsPage().Form;
            // The controls are found by name on the page. GetStateControls then applies them, as
            // the OK button of the options dialog does.
            page.Controls["textBoxUserName"].Text = "alice@example.com";
            page.Controls["textBoxPassword"].Text = "pass+word";
            page.GetStateControls();
            var port = ArrowServerFixture.FreePort();
            var listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            UseServerOn(port);
            // The search runs on another thread because GetContext blocks until the request
            // arrives. Closing the response without a body lets the search finish; what it reports
            // is not checked.
            var search = Task.Run(() => supplier.GetSearchHandler().SearchByKeyword("texas", 10, 0, null, null, null, 8));
            var request = listener.GetContext();
            request.Response.Close();
            search.Wait();
            listener.Stop();
            // The user name goes out as login and the password as apikey. The '+' checks that the
            // value is escaped, since an unescaped plus would be decoded as a space.
            Assert.Equal(new[] { "alice@example.com", "pass+word" }, new[] { request.Request.QueryString["login"], request.Request.QueryString["apikey"] });
        }

        [Fact]
        public void EmptyKeyword_ReportsNoResult()
        {
            Assert.Null(handler.SearchByKeyword(string.Empty, 10, 0, null, null, null, 5));
            Assert.Equal(new[] { "NoSearchResult" }, Reported);
        }

        [Fact]
        public void ServerThatDoesNotAnswer_ReportsAnErrorForEitherSearch()
        {
            // Nothing listens on a fresh free port, so both kinds of search fail to connect,
            // return null and raise one SearchError each.
            UseServerOn(ArrowServerFixture.FreePort());
            Assert.Null(handler.SearchByKeyword("texas", 10, 0, null, null, null, 6));
            Assert.Null(handler.SearchBySupplierPartNumber("V72:2272_06385711", null, 6));
            Assert.Equal(new[] { "SearchError", "SearchError" }, Reported);
        }

        [Fact]
        public void CancelledSearch_ReportsCompletedFalse()
        {
            // Handle 7 is marked cancelled before the search starts. The base keeps cancelled
            // handles in a set and has no call that removes them.
            handler.CancelSearch(7);
            Assert.Null(handler.SearchByKeyword("texas", 10, 0, null, null, null, 7));
            Assert.Equal(new[] { "SearchCompleted" }, Reported);
            Assert.Equal(false, reports[0].Value[0]);
        }
    }
}
