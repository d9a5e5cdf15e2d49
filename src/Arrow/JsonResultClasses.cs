/*
 * Plain property classes that Newtonsoft.Json fills from the item service response. Property names
 * match the JSON keys, so renaming one to a different key leaves it null or zero. The root
 * ArrowJsonResult holds itemserviceresult: its data list carries PartList records and its
 * transactionArea carries totals. Each PartList nests manufacturer, taxonomy, resources,
 * environmental data and inventory sources, down to per-source prices and availability.
 */
using System.Collections.Generic;

namespace SDKSupplier.Arrow
{
    public class ServiceMetaData
    {
        public string version { get; set; }
    }

    public class Response
    {
        public string returnCode { get; set; }
        public string returnMsg { get; set; }
        public bool success { get; set; }
    }

    public class ResponseSequence
    {
        public string transactionTime { get; set; }
        public string queryTime { get; set; }
        public string dbTime { get; set; }
        /// <summary>
        /// The keyword search uses this total as the record count, whatever number of rows came
        /// back.
        /// </summary>
        public int totalItems { get; set; }
        public List<object> resources { get; set; }
    }

    public class TransactionArea
    {
        public Response response { get; set; }
        public ResponseSequence responseSequence { get; set; }
    }

    public class Manufacturer
    {
        public string mfrCd { get; set; }
        public string mfrName { get; set; }
    }

    public class Taxonomy
    {
        public int taxonomyCd { get; set; }
        public string displayName { get; set; }
    }

    public class Resource
    {
        public string type { get; set; }
        public string uri { get; set; }
    }

    public class Compliance
    {
        public string complianceCd { get; set; }
        public string displayValue { get; set; }
        public string valueCd { get; set; }
    }

    public class EnvData
    {
        public List<Compliance> compliance { get; set; }
    }

    public class ResaleList
    {
        public string displayPrice { get; set; }
        /// <summary>
        /// Price breaks are built from price and minQty, and a price of zero or less is dropped by
        /// the mapping.
        /// </summary>
        public double price { get; set; }
        public int minQty { get; set; }
        public int maxQty { get; set; }
    }

    public class Prices
    {
        public List<ResaleList> resaleList { get; set; }
    }

    public class Availability
    {
        /// <summary>
        /// fohQty is summed into the quantity on hand, and availabilityMessage labels each
        /// availability entry.
        /// </summary>
        public int fohQty { get; set; }
        public string availabilityCd { get; set; }
        public string availabilityMessage { get; set; }
    }

    public class SourcePartResource
    {
        public string type { get; set; }
        public string uri { get; set; }
    }

    public class SourcePart
    {
        public int packSize { get; set; }
        public Prices Prices { get; set; }
        public List<Availability> Availability { get; set; }
        public List<SourcePartResource> resources { get; set; }
    }

    public class Source
    {
        public string currency { get; set; }
        public string sourceCd { get; set; }
        public List<SourcePart> sourceParts { get; set; }
    }

    public class InvOrg
    {
        public List<Source> sources { get; set; }
    }

    /// <summary>
    /// One product record; the search handler reads PartList entries only from the first Datum.
    /// </summary>
    public class PartList
    {
        public int itemId { get; set; }
        public string partNum { get; set; }
        public Manufacturer manufacturer { get; set; }
        public Taxonomy taxonomy { get; set; }
        public string desc { get; set; }
        public List<Resource> resources { get; set; }
        public EnvData EnvData { get; set; }
        public InvOrg InvOrg { get; set; }
        public bool hasDatasheet { get; set; }
    }

    public class Datum
    {
        /// <summary>
        /// Named PartList to match its JSON key, though each element is a single part.
        /// </summary>
        public List<PartList> PartList { get; set; }
        public List<object> paramMap { get; set; }
    }

    public class Itemserviceresult
    {
        public List<ServiceMetaData> serviceMetaData { get; set; }
        public List<TransactionArea> transactionArea { get; set; }
        public List<Datum> data { get; set; }
    }

    public class ArrowJsonResult
    {
        public Itemserviceresult itemserviceresult { get; set; }
    }
}
