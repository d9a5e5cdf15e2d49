// Stand-in for the host CAD program's SDK (namespace SCH), which is not rebuilt: the supplier and search
// handler bases that the host reaches a supplier plug-in through, and what a search hands back.
using System.Collections.Generic;
using Altium.SDK.Interfaces;

namespace SCH
{
    public abstract class Supplier
    {
        private readonly string sourceName;
        private SupplierSearchHandler searchHandler;

        protected Supplier(string sourceName)
        {
            this.sourceName = sourceName;
        }

        public string SourceName()
        {
            return sourceName;
        }

        /// <summary>The supplier's search handler, made once.</summary>
        public SupplierSearchHandler GetSearchHandler()
        {
            return searchHandler ?? (searchHandler = CreateSupplierSearchHandler());
        }

        public string GetSearchUrl(string partNumber)
        {
            return DoGetSearchUrl(partNumber);
        }

        public DXP.IOptionsPage GetOptionsPage()
        {
            return GetOptionsPageImpl();
        }

        public void SetState_Options(string argValue)
        {
            SetState_OptionsImpl(argValue);
        }

        protected abstract SupplierSearchHandler CreateSupplierSearchHandler();

        protected abstract string DoGetSearchUrl(string partNumber);

        protected abstract DXP.IOptionsPage GetOptionsPageImpl();

        protected virtual void SetState_OptionsImpl(string argValue)
        {
        }
    }

    public abstract class SupplierSearchHandler
    {
        private readonly HashSet<uint> canceledHandles = new HashSet<uint>();

        protected SupplierSearchHandler(string name)
        {
            SupplierName = name;
        }

        public string SupplierName { get; private set; }

        /// <summary>The host's listener, told every report of a search.</summary>
        public ISearchListener Listener { get; set; }

        public abstract ISupplierSourceRelationship SearchBySupplierPartNumber(string argSupplierPartNumber, DXP.ITransportSet argSkipOptions, uint argHandle);

        public abstract ISupplierSearchResults SearchByManufacturerPartNumber(string argManufacturerPartNumber, uint argHandle);

        public abstract ISupplierSearchResults SearchByKeyword(string argKeywords, int argRecordCount, int argStartRecord, DXP.ITransportSet argSearchFilters, object argCategory, object argParametricFilters, uint argHandle);

        public abstract ISupplierCategoryParameters GetCategoryParameters(ISupplierCategory argCategory, uint argHandle);

        public void CancelSearch(uint handle)
        {
            lock (canceledHandles)
                canceledHandles.Add(handle);
        }

        protected bool IsSearchCanceled(uint handle)
        {
            lock (canceledHandles)
                return canceledHandles.Contains(handle);
        }

        protected void ReportSearchPartNotFound(string supplierName, string partNumber, uint handle)
        {
            Report(handle, "SearchPartNotFound", supplierName, partNumber);
        }

        protected void ReportSearchResult(ISupplierSourceRelationship result, uint handle)
        {
            Report(handle, "SearchResult", result);
        }

        protected void ReportSearchCompleted(uint handle, bool completed)
        {
            Report(handle, "SearchCompleted", completed);
        }

        protected void ReportSearchError(string message, uint handle)
        {
            Report(handle, "SearchError", message);
        }

        protected void ReportNoSearchResult(uint handle)
        {
            Report(handle, "NoSearchResult");
        }

        protected void ReportSearchStatistics(SupplierSearchStatistics statistics, uint startTime, uint handle)
        {
            Report(handle, "SearchStatistics", statistics, startTime);
        }

        protected void ReportEndSearchByKeyWord(uint handle)
        {
            Report(handle, "EndSearchByKeyWord");
        }

        private void Report(uint handle, string report, params object[] values)
        {
            if (Listener != null)
                Listener.Report(handle, report, values);
        }
    }

    public interface ISupplierSourceRelationship
    {
        string SupplierName { get; }
        string SupplierSource { get; }
        string Category { get; }
        string ManufacturerPartNumber { get; }
        string ManufacturerName { get; }
        string Description { get; }
        string SupplierPartNumber { get; }
        string Currency { get; }
        string RoHS { get; }
        int QuantityOnHand { get; }
        List<KeyValuePair<string, string>> Parameters { get; }
        List<KeyValuePair<string, int>> Availability { get; }
        List<string> SupportingDocuments { get; }
        List<KeyValuePair<int, string>> Pricing { get; }
    }

    public class SupplierSourceRelationship : ISupplierSourceRelationship
    {
        public SupplierSourceRelationship()
        {
            Parameters = new List<KeyValuePair<string, string>>();
            Availability = new List<KeyValuePair<string, int>>();
            SupportingDocuments = new List<string>();
            Pricing = new List<KeyValuePair<int, string>>();
        }

        public virtual string SupplierName { get { return null; } }
        public virtual string SupplierSource { get { return null; } }
        public string Category { get; set; }
        public string ManufacturerPartNumber { get; set; }
        public string ManufacturerName { get; set; }
        public string Description { get; set; }
        public string SupplierPartNumber { get; set; }
        public string Currency { get; set; }
        public string RoHS { get; set; }
        public int QuantityOnHand { get; set; }
        public List<KeyValuePair<string, string>> Parameters { get; private set; }
        public List<KeyValuePair<string, int>> Availability { get; private set; }
        public List<string> SupportingDocuments { get; private set; }
        public List<KeyValuePair<int, string>> Pricing { get; private set; }
    }

    public interface ISupplierSearchResults
    {
        List<ISupplierSourceRelationship> Results { get; }
        SupplierSearchStatistics Statistics { get; }
    }

    public class SupplierSearchResults : ISupplierSearchResults
    {
        public SupplierSearchResults()
        {
            Results = new List<ISupplierSourceRelationship>();
        }

        public List<ISupplierSourceRelationship> Results { get; private set; }

        public SupplierSearchStatistics Statistics { get; private set; }

        public void Add(ISupplierSourceRelationship result)
        {
            Results.Add(result);
        }

        public void SetSearchStatistics(SupplierSearchStatistics statistics)
        {
            Statistics = statistics;
        }
    }

    public class SupplierSearchStatistics
    {
        public SupplierSearchStatistics(string supplierName)
        {
            SupplierName = supplierName;
        }

        public string SupplierName { get; private set; }

        /// <summary>How many records the supplier holds for the search.</summary>
        public int RecordCount { get; private set; }

        /// <summary>How many of them this answer brought.</summary>
        public int SearchResultCount { get; private set; }

        public void SetState_RecordCount(int count)
        {
            RecordCount = count;
        }

        public void SetState_SearchResultCount(int count)
        {
            SearchResultCount = count;
        }
    }

    public interface ISupplierCategory
    {
    }

    public interface ISupplierCategoryParameters
    {
    }
}
