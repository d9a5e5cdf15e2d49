/*
 * Maps one PartList record from the deserialized response onto the fields of a supplier source
 * relationship: names, category, description, supplier part number, stock, pack sizes, cart links,
 * price breaks and compliance text. Stock and prices are gathered across every source and source
 * part of the part's inventory, so one relationship can hold entries from several sources.
 */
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
            // A null part leaves every field at its default instead of throwing.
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
                // The supplier part number is the text between the first and second '=' of a
                // part_detail link, and with several such links the last one wins. For example, a
                // link ending in "item=ABC" yields "ABC".
                if (res.type.Equals("part_detail") && res.uri != null)
                {
                    var uriParts = res.uri.Split('=');
                    if (uriParts.Length >= 2)
                        this.SupplierPartNumber = uriParts[1];
                }
            }
            var invOrg = part.InvOrg;
            if (invOrg != null && invOrg.sources != null && invOrg.sources.Count > 0)
            {
                // The first source's currency is used for all prices, and the ID parameter is
                // added only when at least one source exists.
                Currency = invOrg.sources[0].currency;
                Parameters.Add(new KeyValuePair<string, string>("ID", part.itemId.ToString()));
                foreach (var item in invOrg.sources)
                {
                    foreach (var sourcePart in item.sourceParts)
                    {
                        foreach (var availability in sourcePart.Availability)
                        {
                            Availability.Add(new KeyValuePair<string, int>(availability.availabilityMessage, availability.fohQty));
                            // QuantityOnHand sums fohQty over every availability entry of every
                            // source part, so entries of 100 and 250 give 350.
                            QuantityOnHand += availability.fohQty;
                        }
                        Parameters.Add(new KeyValuePair<string, string>("Package Quantity", sourcePart.packSize.ToString()));

                        foreach (var resource in sourcePart.resources)
                        {
                            if (resource.type.Equals("add_to_cart"))
                            {
                                SupportingDocuments.Add(resource.uri);
                            }
                        }
                        foreach (var pr in sourcePart.Prices.resaleList)
                        {
                            // Price breaks with a zero or negative price are skipped. The others
                            // are stored by minimum quantity as invariant-culture text, so 0.5
                            // becomes "0.5" whatever the machine locale.
                            if (pr.price > 0.0)
                            {
                                Pricing.Add(new KeyValuePair<int, string>(pr.minQty, pr.price.ToString(CultureInfo.InvariantCulture)));
                            }
                        }
                    }
                }
            }

            var envData = part.EnvData;
            if (envData != null)
            {
                // Each compliance entry becomes a "code: value" line, and the lines are joined
                // with CRLF into RoHS.
                var complianseDisplay = envData.compliance.Select(compliance => string.Format("{0}: {1}", compliance.complianceCd, compliance.displayValue)).ToList();
                RoHS = string.Join("\r\n", complianseDisplay);
            }
        }
    }
}
