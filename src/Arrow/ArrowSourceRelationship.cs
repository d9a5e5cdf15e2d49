using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace SDKSupplier.Arrow
{
    public class ArrowSourceRelationship : SCH.SupplierSourceRelationship
    {
        public override string SupplierName
        {
            get
            {
                return "Arrow";
            }
        }
        public override string SupplierSource
        {
            get
            {
                return "Arrow";
            }
        }

        public ArrowSourceRelationship(PartList part)
        {
            if (part == null)
            {
                return;
            }

            Category = part.taxonomy != null ? part.taxonomy.displayName : string.Empty;
            ManufacturerPartNumber = part.partNum;
            ManufacturerName = part.manufacturer.mfrName;
            Description = part.desc;
            foreach (var res in part.resources)
            {
                if (res.type.Equals("part_detail") && res.uri != null)
                {
                    var tmp = res.uri.Split('=');
                    if (tmp.Length >= 2)
                        this.SupplierPartNumber = tmp[1];
                }
            }
            var mas = part.InvOrg;
            if (mas != null && mas.sources != null && mas.sources.Count > 0)
            {
                Currency = mas.sources[0].currency;
                Parameters.Add(new KeyValuePair<string, string>("ID", part.itemId.ToString()));
                foreach (var item in mas.sources)
                {
                    foreach (var sourcePart in item.sourceParts)
                    {
                        foreach (var availability in sourcePart.Availability)
                        {
                            Availability.Add(new KeyValuePair<string, int>(availability.availabilityMessage, availability.fohQty));
                            QuantityOnHand += availability.fohQty;
                        }
                        var packSize = sourcePart.packSize;
                        Parameters.Add(new KeyValuePair<string, string>("Package Quantity", packSize.ToString()));

                        foreach (var resource in sourcePart.resources)
                        {
                            if (resource.type.Equals("add_to_cart"))
                            {
                                SupportingDocuments.Add(resource.uri);
                            }
                        }
                        foreach (var pr in sourcePart.Prices.resaleList)
                        {
                            {
                                if (pr.price > 0.0)
                                {
                                    var price = pr.price;
                                    var minQty = pr.minQty;

                                    Pricing.Add(new KeyValuePair<int, string>(minQty, price.ToString(CultureInfo.InvariantCulture)));
                                }
                            }
                        }
                    }
                }
            }

            var envData = part.EnvData;
            if (envData != null)
            {
                var complianseDisplay = envData.compliance.Select(compliance => string.Format("{0}: {1}", compliance.complianceCd, compliance.displayValue)).ToList();
                RoHS = string.Join("\r\n", complianseDisplay);
            }
        }
    }
}
