// Stand-in for Arrow's item service, which can't be reached here: a small HTTP server on 127.0.0.1 that answers
// POST itemservice/v2/en/search/token and itemservice/v2/en/detail in the item service's JSON shape, computing each
// answer from the parts in parts.json. Start: mono ArrowServer.exe PORT
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace ArrowServer
{
    public static class Program
    {
        private const string ServicePath = "/itemservice/v2/en/";

        public static void Main(string[] args)
        {
            Start(int.Parse(args[0]));
            Console.WriteLine("Arrow item service stand-in on http://127.0.0.1:{0}{1}", args[0], ServicePath);
            Thread.Sleep(Timeout.Infinite);
        }

        /// <summary>Starts answering on the port; stop it with the listener it returns.</summary>
        public static HttpListener Start(int port)
        {
            var parts = JArray.Parse(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "parts.json")));
            var listener = new HttpListener();
            listener.Prefixes.Add(string.Format("http://127.0.0.1:{0}/", port));
            listener.Start();
            new Thread(() =>
            {
                while (listener.IsListening)
                {
                    try
                    {
                        Answer(listener.GetContext(), parts);
                    }
                    catch (Exception)
                    {
                        // A request that failed, or the listener stopped: the loop goes on while it listens.
                    }
                }
            }) { IsBackground = true }.Start();
            return listener;
        }

        private static void Answer(HttpListenerContext context, JArray parts)
        {
            var request = context.Request;
            var query = request.QueryString;
            var site = string.Format("http://{0}", request.Url.Authority);
            string body = null;
            if (request.HttpMethod == "POST" && request.Url.AbsolutePath == ServicePath + "search/token")
            {
                var token = query["search_token"];
                if (string.IsNullOrEmpty(token))
                {
                    body = Result(false, "search_token is required", 0, null, site);
                }
                else
                {
                    var found = parts.Where(p => new[] { "partNum", "mfrName", "desc" }
                        .Any(key => ((string)p[key]).IndexOf(token, StringComparison.OrdinalIgnoreCase) >= 0)).ToList();
                    var page = found.Skip(int.Parse(query["start"] ?? "0")).Take(int.Parse(query["rows"] ?? "25"));
                    body = Result(true, "Success", found.Count, page, site);
                }
            }
            else if (request.HttpMethod == "POST" && request.Url.AbsolutePath == ServicePath + "detail")
            {
                var found = parts.Where(p => (string)p["spn"] == query["pkey"]).ToList();
                body = Result(true, "Success", found.Count, found, site);
            }
            context.Response.StatusCode = body == null ? 404 : 200;
            context.Response.ContentType = "application/json";
            var bytes = Encoding.UTF8.GetBytes(body ?? "{}");
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }

        /// <summary>The item service's answer: no data when the request failed.</summary>
        private static string Result(bool success, string message, int totalItems, IEnumerable<JToken> found, string site)
        {
            return JsonConvert.SerializeObject(new
            {
                itemserviceresult = new
                {
                    serviceMetaData = new[] { new { version = "2.0" } },
                    transactionArea = new[]
                    {
                        new
                        {
                            response = new { returnCode = success ? "0" : "1", returnMsg = message, success },
                            responseSequence = new { totalItems }
                        }
                    },
                    data = found == null ? null : new[] { new { PartList = found.Select(part => Part(part, site)) } }
                }
            });
        }

        private static object Part(JToken part, string site)
        {
            var key = (string)part["spn"];
            return new
            {
                itemId = part["itemId"],
                partNum = part["partNum"],
                manufacturer = new { mfrCd = part["mfrCd"], mfrName = part["mfrName"] },
                taxonomy = new { taxonomyCd = part["taxonomyCd"], displayName = part["category"] },
                desc = part["desc"],
                resources = new[] { new { type = "part_detail", uri = site + ServicePath + "detail?pkey=" + key } },
                EnvData = new { compliance = part["rohs"].Select(c => new { complianceCd = c[0], displayValue = c[1] }) },
                InvOrg = new
                {
                    sources = new[]
                    {
                        new
                        {
                            currency = part["currency"],
                            sourceParts = new[]
                            {
                                new
                                {
                                    packSize = part["packSize"],
                                    Prices = new { resaleList = part["prices"].Select(p => new { price = p[1], minQty = p[0] }) },
                                    Availability = part["stock"].Select(s => new { fohQty = s[0], availabilityMessage = s[1] }),
                                    resources = new[] { new { type = "add_to_cart", uri = site + "/cart?pkey=" + key } }
                                }
                            }
                        }
                    }
                }
            };
        }
    }
}
