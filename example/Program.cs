// Example of the host CAD program's part, and no more: it loads the plug-in as the host does and runs one command.
using System;
using System.Linq;
using System.Windows.Forms;
using Altium.SDK.Base;
using Altium.SDK.Interfaces;
using SCH;
using SupplierPreferences;

namespace Example
{
    /// <summary>
    /// Program is both the command-line driver and the handler's listener, so every report raised
    /// while a command runs is printed through Report, ahead of the command's own "returned" line.
    /// </summary>
    public class Program : ISearchListener
    {
        private const string Usage = "usage: Example.exe search <keywords> [rows] [start] | mpn <part number> | spn <supplier part number> | url <part number> | options [readonly]";

        /// <summary>
        /// Windows Forms needs a single-threaded apartment on the thread that shows the options
        /// dialog.
        /// </summary>
        [STAThread]
        public static int Main(string[] args)
        {
            // The plug-in's entry point gets a fresh host client, and its supplier is cast to the
            // SCH base so the handler, search URL and options page can be reached.
            var supplier = (Supplier)new SDKSupplier.SupplierEntry().CreateSupplier(new Client());
            var handler = supplier.GetSearchHandler();
            // The listener is set before any search because the handler base drops reports while
            // Listener is null.
            handler.Listener = new Program();
            // One fixed handle serves the single command, and it is printed in brackets on every
            // report line.
            const uint handle = 1;
            // A command is taken only when a second argument follows it, or when the sole argument
            // is "options". So "mpn" alone gives null, which falls through to the usage text, and
            // args[1] is never read past the end.
            var command = args.Length > 1 || args.SequenceEqual(new[] { "options" }) ? args[0] : null;
            switch (command)
            {
                case "search":
                    // Rows default to 10 and start to 0. For example, "search texas 1 1" asks for
                    // one row from record 1. A non-numeric row or start makes int.Parse throw.
                    PrintReturned(handler.SearchByKeyword(args[1], args.Length > 2 ? int.Parse(args[2]) : 10, args.Length > 3 ? int.Parse(args[3]) : 0, null, null, null, handle));
                    return 0;
                case "mpn":
                    PrintReturned(handler.SearchByManufacturerPartNumber(args[1], handle));
                    return 0;
                case "spn":
                    // A supplier part number search gives one part or null rather than a result
                    // list.
                    var part = handler.SearchBySupplierPartNumber(args[1], null, handle);
                    Console.WriteLine("returned: {0}", part == null ? "nothing" : part.ManufacturerPartNumber);
                    return 0;
                case "url":
                    Console.WriteLine(supplier.GetSearchUrl(args[1]));
                    return 0;
                case "options":
                    // "readonly" may appear anywhere in the arguments, so "options readonly" opens
                    // the page locked.
                    ShowOptions(supplier.GetOptionsPage().Form, args.Contains("readonly"));
                    return 0;
            }
            Console.Error.WriteLine(Usage);
            return 2;
        }

        public void Report(uint handle, string report, object[] values)
        {
            // Only the first value is inspected; the start time that follows statistics is not
            // printed. Reports with no values, such as NoSearchResult, make FirstOrDefault give
            // null, so both casts fail and only the report name is printed.
            var statistics = values.FirstOrDefault() as SupplierSearchStatistics;
            var part = values.FirstOrDefault() as ISupplierSourceRelationship;
            // Availability prints as quantity then label ("12500 In Stock"). Pricing prints as "1+
            // 0.29", CRLFs in RoHS become "; ", and a null RoHS prints as empty.
            if (statistics != null)
                Console.WriteLine("[{0}] {1}: {2} records, {3} in this answer", handle, report, statistics.RecordCount, statistics.SearchResultCount);
            else if (part != null)
                Console.WriteLine("[{0}] {1}: {2} | {3} | {4}\n    category: {5}; supplier part number: {6}; {7} on hand ({8}); {9}\n    prices ({10}): {11}\n    parameters: {12}\n    documents: {13}\n    {14}",
                    handle, report, part.ManufacturerPartNumber, part.ManufacturerName, part.Description, part.Category, part.SupplierPartNumber,
                    part.QuantityOnHand, string.Join(", ", part.Availability.Select(a => a.Value + " " + a.Key)), part.SupplierName,
                    part.Currency, string.Join(", ", part.Pricing.Select(p => p.Key + "+ " + p.Value)),
                    string.Join(", ", part.Parameters.Select(p => p.Key + "=" + p.Value)), string.Join(" ", part.SupportingDocuments), (part.RoHS ?? string.Empty).Replace("\r\n", "; "));
            else
                Console.WriteLine("[{0}] {1} {2}", handle, report, string.Join(" ", values));
        }

        private static void PrintReturned(ISupplierSearchResults results)
        {
            Console.WriteLine(results == null ? "returned: nothing" : string.Format("returned {0} result(s): {1}", results.Results.Count, string.Join(", ", results.Results.Select(r => r.ManufacturerPartNumber))));
        }

        /// <summary>The host's options dialog: OK applies the page when it is modified.</summary>
        private static void ShowOptions(SupplierOptionsForm page, bool readOnly)
        {
            // Read-only is set before the dialog is built, so the page opens already locked.
            page.SetState_ReadOnly(readOnly);
            // The extra 40 pixels are for the button strip, so the page keeps its full size above
            // it.
            var dialog = new Form { Text = page.Caption, ClientSize = new System.Drawing.Size(page.Width, page.Height + 40) };
            // With right-to-left flow, Cancel ends up at the right edge, then OK, with Defaults to
            // their left.
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 40 };
            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            var defaults = new Button { Text = "Defaults" };
            // Defaults only resets the controls; nothing is applied unless OK is pressed
            // afterwards.
            defaults.Click += (sender, e) => page.SetDefaultState();
            buttons.Controls.AddRange(new Control[] { cancel, ok, defaults });
            // Docking is laid out in reverse order of Controls, so the bottom strip, added after
            // the page, is placed first and the page fills what remains. Swapping the AddRange
            // order would let the page cover the buttons.
            page.Dock = DockStyle.Fill;
            dialog.Controls.AddRange(new Control[] { page, buttons });
            // Enter and Escape press OK and Cancel, and each button's DialogResult closes the
            // dialog.
            dialog.AcceptButton = ok;
            dialog.CancelButton = cancel;
            // Cancel, or OK on an unmodified page, leaves the supplier's options as they were.
            if (dialog.ShowDialog() == DialogResult.OK && page.GetModified())
            {
                page.GetStateControls();
                Console.WriteLine("applied");
            }
        }
    }
}
