// Stand-in for the web API that ApiClients.StatusApiClient and QueueApi.QueueApiClient call: a small
// server on 127.0.0.1 that keeps status items, broadcasts and queue items in memory. The clients name
// the paths and the posting method by hidden ids; it answers under the same digits. Replies have the
// shape of StatusAPIResult / QueueAPIResult; a wrong passcode gets IsValid=false with Details.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace WebApi
{
    public class ApiServer : IDisposable
    {
        const string Root = "/14206", PostMethod = "49044", ByName = "49100", ById = "49148";
        const string SendBroadcast = "49014", PutStatus = "49124", Status = "49056", Broadcasts = "49160", Queue = "49210", PostQueue = "49262";

        readonly HttpListener listener = new HttpListener();
        readonly string passcode;
        readonly JArray statusItems = new JArray(), broadcastItems = new JArray(), queueItems = new JArray();
        int lastId;

        public int Port { get; }
        /// <summary>The address to put in the settings' API URL.</summary>
        public string Url => "http://127.0.0.1:" + Port + "/";

        /// <summary>Starts serving at once; port 0 takes a free port.</summary>
        public ApiServer(int port, string passcode)
        {
            if (port == 0)
            {
                var probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
            }
            Port = port;
            this.passcode = passcode;
            listener.Prefixes.Add(Url);
            listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        public void Dispose()
        {
            listener.Close();
        }

        void Serve()
        {
            while (true)
            {
                HttpListenerContext context;
                try { context = listener.GetContext(); }
                catch (Exception) { return; }
                int status = 200;
                string body;
                try { body = Answer(context.Request); }
                catch (Exception ex) { status = 400; body = ex.Message; }
                if (body == null) { status = 404; body = ""; }
                byte[] bytes = Encoding.UTF8.GetBytes(body);
                context.Response.StatusCode = status;
                context.Response.ContentType = "application/json; charset=utf-8";
                context.Response.ContentLength64 = bytes.Length;
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
            }
        }

        /// <summary>The reply's JSON, or null for a request the clients never make.</summary>
        string Answer(HttpListenerRequest request)
        {
            string path = request.Url.AbsolutePath;
            if (!path.StartsWith(Root) || path.Length < Root.Length + 5)
                return null;
            string route = path.Substring(Root.Length, 5);
            string rest = Uri.UnescapeDataString(path.Substring(Root.Length + 5));

            if (request.HttpMethod == PostMethod)
            {
                JObject apiObject;
                using (var reader = new StreamReader(request.InputStream, Encoding.UTF8))
                    apiObject = JsonConvert.DeserializeObject<JObject>(reader.ReadToEnd(), new JsonSerializerSettings { DateParseHandling = DateParseHandling.None });
                if ((string)apiObject["Passcode"] != passcode)
                    return Refused();
                switch (route)
                {
                    case SendBroadcast: return Store(broadcastItems, apiObject, "BroadcastItem");
                    case PutStatus: return Store(statusItems, apiObject, "StatusItem");
                    case PostQueue: return Store(queueItems, apiObject, "QueueItem");
                }
                return null;
            }

            // GET and DELETE: the passcode, then optionally a name or an id.
            string tail = rest.StartsWith(passcode) ? rest.Substring(passcode.Length) : null;
            if (tail == null || tail != "" && !tail.StartsWith(ByName) && !tail.StartsWith(ById))
                return Refused();
            string key = tail == "" ? "" : tail.Substring(5);
            var result = new JObject();
            switch (request.HttpMethod + route + (tail == "" ? "" : tail.Substring(0, 5)))
            {
                case "GET" + Status:
                    result["StatusItems"] = new JArray(statusItems);
                    break;
                case "DELETE" + Status + ByName:
                    Remove(statusItems, t => string.Equals((string)t["Username"], key, StringComparison.OrdinalIgnoreCase));
                    break;
                case "DELETE" + Status + ById:
                    Remove(statusItems, t => (string)t["Id"] == key);
                    break;
                case "GET" + Broadcasts:
                    // Only the broadcasts nobody has taken or cleared are still offered.
                    result["StatusItems"] = new JArray(statusItems);
                    result["BroadcastItemList"] = new JArray(broadcastItems.Where(t => string.IsNullOrEmpty((string)t["TakenByUsername"]) && !(bool)t["IsCleared"]));
                    break;
                case "GET" + Broadcasts + ByName:
                    // The latest broadcast sent by that user.
                    result["BroadcastItemResult"] = broadcastItems.LastOrDefault(t => string.Equals((string)t["FromUsername"], key, StringComparison.OrdinalIgnoreCase));
                    break;
                case "GET" + Queue:
                    result["QueueItems"] = new JArray(queueItems);
                    break;
                case "DELETE" + Queue + ById:
                    Remove(queueItems, t => (string)t["Id"] == key);
                    break;
                default:
                    return null;
            }
            return Valid(result);
        }

        /// <summary>IsNew adds the item under a new id; otherwise it replaces the item with its id.</summary>
        string Store(JArray list, JObject apiObject, string itemName)
        {
            var item = (JObject)apiObject[itemName];
            JToken old = (bool)apiObject["IsNew"] ? null : list.FirstOrDefault(t => (int)t["Id"] == (int)item["Id"]);
            if (old != null)
                old.Replace(item);
            else
            {
                item["Id"] = Interlocked.Increment(ref lastId);
                list.Add(item);
            }
            return Valid(new JObject());
        }

        static void Remove(JArray list, Func<JToken, bool> match)
        {
            foreach (JToken t in list.Where(match).ToList())
                t.Remove();
        }

        static string Valid(JObject result)
        {
            result["IsValid"] = true;
            result["Details"] = "";
            return result.ToString(Formatting.None);
        }

        static string Refused()
        {
            return new JObject { ["IsValid"] = false, ["Details"] = "Wrong passcode" }.ToString(Formatting.None);
        }
    }
}
