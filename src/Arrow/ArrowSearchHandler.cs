/*
 * Runs part searches against the Arrow item service and reports results through the base
 * SupplierSearchHandler callbacks. Each search builds a URL with GetUrl, which appends credentials
 * from the shared preferences, then fetches the body with GetServerResponce. It deserializes that
 * body into ArrowJsonResult and turns each returned part into an ArrowSourceRelationship. A
 * manufacturer part number search reuses the keyword search with ten rows. Each search catches its
 * own errors, reports them through ReportSearchError and returns null.
 */
using System;
using System.IO;
using System.Net;
using Newtonsoft.Json;
using SCH;

namespace SDKSupplier.Arrow
{
    public class ArrowSearchHandler : SupplierSearchHandler
    {
        public const string AltiumApiKey = "YOUR_API_KEY";
        /// <summary>
        /// The API version fills {0} and the endpoint fills {1}. The trailing '?' lets GetUrl
        /// append query parameters directly.
        /// </summary>
        public const string DomainUrl = "https://api.arrow.com/itemservice/{0}/en/{1}?";
        public const string ApiVersion = "v2";
        public const string SearchEndpointToken = "search/token";
        public const string Login = "YOUR_LOGIN";
        public const string DownloadEndpointToken = "detail";
        private ArrowPreferences preferences;

        public ArrowSearchHandler(string argSupplierName, ArrowPreferences preferences) : base(argSupplierName)
        {
            this.preferences = preferences;
        }


        public override ISupplierSourceRelationship SearchBySupplierPartNumber(string argSupplierPartNumber, DXP.ITransportSet argSkipOptions, uint argHandle)
        {
            try
            {
                // The detail endpoint is queried with the part key and one row, and only the first
                // part of the first data block is used.
                string uri = GetUrl(DownloadEndpointToken);
                uri += string.Format("&pkey={0}&rows=1", Uri.EscapeDataString(argSupplierPartNumber ?? string.Empty));

                string res = GetServerResponce(uri);
                var result = JsonConvert.DeserializeObject<ArrowJsonResult>(res);
                // An empty or incomplete response at any level is reported as not found, not as an
                // error.
                if (result == null || result.itemserviceresult == null || result.itemserviceresult.data == null || result.itemserviceresult.data.Count == 0
                    || result.itemserviceresult.data[0] == null || result.itemserviceresult.data[0].PartList == null || result.itemserviceresult.data[0].PartList.Count == 0)
                {
                    this.ReportSearchPartNotFound(this.SupplierName, argSupplierPartNumber, argHandle);
                    return null;
                }

                var rel = new ArrowSourceRelationship(result.itemserviceresult.data[0].PartList[0]);

                ReportSearchResult(rel, argHandle);
                ReportSearchCompleted(argHandle, true);
                return rel;
            }
            catch (Exception ex)
            {
                this.ReportSearchError(ex.Message, argHandle);
                return null;
            }
        }

        public override ISupplierSearchResults SearchByManufacturerPartNumber(string argManufacturerPartNumber, uint argHandle)
        {
            return this.SearchByKeyword(argManufacturerPartNumber, 10, 0, null, null, null, argHandle);
        }

        public override ISupplierSearchResults SearchByKeyword(string argKeywords, int argRecordCount, int argStartRecord, DXP.ITransportSet argSearchFilters, object argCategory, object argParametricFilters, uint argHandle)
        {
            try
            {
                // The tick count taken before the request is passed to ReportSearchStatistics
                // along with the statistics.
                uint startTime = (uint)Environment.TickCount;
                string uri = GetUrl(SearchEndpointToken);
                uri += string.Format("&search_token={0}", Uri.EscapeDataString(argKeywords ?? string.Empty));
                uri += string.Format("&rows={0}", argRecordCount);
                // A start offset of zero is left out of the query, so the first page carries only
                // the rows parameter.
                if (argStartRecord != 0)
                {
                    uri += string.Format("&start={0}", argStartRecord);
                }

                string res = GetServerResponce(uri);
                var result = JsonConvert.DeserializeObject<ArrowJsonResult>(res);
               
                // Unlike the detail search, an empty PartList is not rejected here; it yields a
                // result set with no parts.
                if (result == null || result.itemserviceresult == null || result.itemserviceresult.data == null
                    || result.itemserviceresult.data.Count == 0 || result.itemserviceresult.data[0] == null || result.itemserviceresult.data[0].PartList == null)
                {
                    this.ReportNoSearchResult(argHandle);
                    return null;
                }

                var searchResult = new SupplierSearchResults();

                var statistics = new SupplierSearchStatistics(this.SupplierName);
                // The record count is the total from the first transaction area, and the result
                // count is the number of parts in this response. For example, 250 matches fetched
                // 10 rows at a time give 250 and 10.
                statistics.SetState_RecordCount(result.itemserviceresult.transactionArea[0].responseSequence.totalItems);
                statistics.SetState_SearchResultCount(result.itemserviceresult.data[0].PartList.Count);
                searchResult.SetSearchStatistics(statistics);
                // Cancellation is checked once, before any result is reported; a cancel after this
                // point does not stop the loop.
                if (IsSearchCanceled(argHandle))
                {
                    this.ReportSearchCompleted(argHandle, false);
                    return null;
                }
                this.ReportSearchStatistics(statistics, startTime, argHandle);

                foreach (var part in result.itemserviceresult.data[0].PartList)
                {
                    var rel = new ArrowSourceRelationship(part);
                    this.ReportSearchResult(rel, argHandle);
                    searchResult.Add(rel);
                }

                this.ReportEndSearchByKeyWord(argHandle);
                return searchResult;
            }
            catch (Exception ex)
            {
                this.ReportSearchError(ex.Message, argHandle);
                return null;
            }
        }

        public override ISupplierCategoryParameters GetCategoryParameters(ISupplierCategory argCategory, uint argHandle)
        {
            return null;
        }

        /// <summary>
        /// The URL template comes from the ARROW_DOMAIN_URL environment variable when it is set,
        /// else from DomainUrl. The stored user name is sent as login and the stored password as
        /// apikey, both escaped, with null sent as empty. With DomainUrl and method "detail", the
        /// URL ends in "v2/en/detail?login=…&amp;apikey=…", and callers append further parameters
        /// starting with '&amp;'.
        /// </summary>
        private string GetUrl(string method)
        {
            return string.Format(Environment.GetEnvironmentVariable("ARROW_DOMAIN_URL") ?? DomainUrl, ApiVersion, method)
                   + string.Format("login={0}&apikey={1}", Uri.EscapeDataString(preferences.UserName ?? string.Empty), Uri.EscapeDataString(preferences.Password ?? string.Empty));
        }

        /// <summary>
        /// Sends a POST with an empty body, with all parameters in the query string and the system
        /// proxy for that URI. A 400 body is returned like a 200 body, and any other status that
        /// reaches the check throws with the status text and body. HttpWebRequest may already throw
        /// WebException from GetResponse for error statuses; the search methods catch either.
        /// </summary>
        public string GetServerResponce(string uri)
        {
            var req = (HttpWebRequest)WebRequest.Create(uri);
            req.Method = "POST";
            req.UserAgent = "Altium Designer";
            req.ContentType = "application/x-www-form-urlencoded";
            req.Accept = "text/html, */*";
            req.Headers.Add("Accept-Charset", "UTF8");
            req.Headers.Add("Accept-Encoding", "identity");
            req.Proxy = ProxyConfiguration.SystemProxy.Get(new Uri(uri));
            byte[] buffer = new byte[0];
            using (var newStream = req.GetRequestStream())
                newStream.Write(buffer, 0, buffer.Length);

            var response = (HttpWebResponse)req.GetResponse();
            using (Stream data = response.GetResponseStream())
            {
                string result = string.Empty;
                if (data != null)
                    result = new StreamReader(data).ReadToEnd();

                if (response.StatusCode != HttpStatusCode.OK && response.StatusCode != HttpStatusCode.BadRequest)
                {
                    throw new Exception(string.Format("{0}\r\n{1}", response.StatusDescription, result));
                }

                return result;
            }
        }
    }
}
