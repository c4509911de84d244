// Stand-in for the vendor's feed server: an HttpListener on 127.0.0.1 that answers the URLs Amifeeder calls
// (session, realtime records, symbol masters, backfill and daily minute bars, quotes, end-of-day history and the
// usage post), each computed from the request and from the data file feeddata.csv beside this assembly.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Newtonsoft.Json;
using SevenZip.Compression.LZMA;

namespace FeedServer
{
    class Bar
    {
        public int Day;            // days from today (0 = today, -1 = yesterday)
        public TimeSpan Minute;
        public double Open;
        public double High;
        public double Low;
        public double Close;
        public int Volume;
        public int OpenInterest;
    }

    class FeedSymbol
    {
        public string Segment;
        public string Name;
        public int Token;
        public string Series;
        public List<Bar> Bars = new List<Bar>();
    }

    public class Server
    {
        // Backfill folders, end-of-day segments and realtime form keys, each with the data segments it covers
        private static readonly Dictionary<string, string> BackfillSegments = new Dictionary<string, string>
        {
            { "MCX", "MCX" }, { "FO", "FUTURE,OPTIONS" }, { "CM", "CASH" }, { "NCDEX", "NCDEX" },
            { "CURR", "NSECURR" }, { "SPOTINDEX", "SPOTINDEX" }
        };
        private static readonly Dictionary<string, string> EodSegments = new Dictionary<string, string>
        {
            { "CM", "CASH" }, { "FO", "FUTURE,OPTIONS,SPOTINDEX" }, { "CURR", "NSECURR" }, { "NSECURR", "NSECURR" },
            { "MCX", "MCX" }, { "NCDEX", "NCDEX" }
        };
        private static readonly Dictionary<string, string> RealtimeKeys = new Dictionary<string, string>
        {
            { "cash", "CASH" }, { "fut", "FUTURE" }, { "opt", "OPTIONS" }, { "curr", "NSECURR" },
            { "mcx", "MCX" }, { "ncdex", "NCDEX" }, { "spot", "SPOTINDEX" }, { "chain", "OPTIONS" }
        };

        private readonly HttpListener listener = new HttpListener();
        private readonly List<FeedSymbol> symbols;
        private Thread thread;

        public Server(int port)
        {
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            symbols = LoadData(Path.Combine(Path.GetDirectoryName(typeof(Server).Assembly.Location), "feeddata.csv"));
        }

        public void Start()
        {
            listener.Start();
            thread = new Thread(Listen);
            thread.IsBackground = true;
            thread.Start();
        }

        public void Stop()
        {
            listener.Close();
            thread.Join();
        }

        private void Listen()
        {
            while (true)
            {
                HttpListenerContext context;
                try
                {
                    context = listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                Handle(context);
            }
        }

        private void Handle(HttpListenerContext context)
        {
            int status = 200;
            string contentType = "text/plain";
            string text;
            try
            {
                string body;
                using (StreamReader reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
                {
                    body = reader.ReadToEnd();
                }
                string path = context.Request.RawUrl;
                if (path.IndexOf('?') >= 0)
                {
                    path = path.Substring(0, path.IndexOf('?'));
                }
                List<string> parts = new List<string>();
                foreach (string part in path.Split('/'))
                {
                    if (part != "")
                    {
                        parts.Add(Uri.UnescapeDataString(part));
                    }
                }
                text = Answer(context.Request.HttpMethod, parts.ToArray(), body, ref contentType);
                if (text == null)
                {
                    status = 404;
                    text = "Not found";
                }
            }
            catch (Exception e)
            {
                status = 500;
                contentType = "text/plain";
                text = e.Message;
            }

            try
            {
                byte[] bytes = Encoding.UTF8.GetBytes(text);
                context.Response.StatusCode = status;
                context.Response.ContentType = contentType;
                context.Response.ContentLength64 = bytes.Length;
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.OutputStream.Close();
            }
            catch (Exception)
            {
                // the client went away
            }
        }

        // The answer's text, or null for 404
        private string Answer(string method, string[] path, string body, ref string contentType)
        {
            if (method == "GET" && path.Length == 2 && path[0] == "feed" && path[1] == "session")
            {
                return Guid.NewGuid().ToString("N");
            }
            if (method == "POST" && path.Length == 2 && path[0] == "feed" && path[1] == "realtime")
            {
                contentType = "application/json";
                return Realtime(ParseForm(body));
            }
            if (method == "GET" && path.Length == 3 && path[0] == "feed" && path[1] == "master")
            {
                contentType = "application/json";
                return Master(path[2]);
            }
            if (method == "POST" && path.Length == 2 && path[0] == "feed" && path[1] == "usage")
            {
                Console.WriteLine(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " usage " + body);
                return "OK";
            }
            if (method == "GET" && path.Length == 4 && path[0] == "backfill")
            {
                return Backfill(path[1], path[2], path[3]);
            }
            if (method == "GET" && path.Length == 4 && path[0] == "eod")
            {
                return Quotes(path[1], path[2], path[3]);
            }
            if (method == "POST" && path.Length == 2 && path[0] == "eod" && path[1] == "history")
            {
                contentType = "application/json";
                return History(ParseForm(body));
            }
            return null;
        }

        private string Realtime(Dictionary<string, string> form)
        {
            List<FeedSymbol> asked = new List<FeedSymbol>();
            foreach (KeyValuePair<string, string> field in form)
            {
                string segment;
                if (!RealtimeKeys.TryGetValue(field.Key, out segment))
                {
                    continue;
                }
                // every quoted name, also where the program's lists run two together ('A''A','B')
                foreach (Match name in Regex.Matches(field.Value, "'([^']*)'"))
                {
                    FeedSymbol symbol = Find(segment, name.Groups[1].Value);
                    if (symbol != null && !asked.Contains(symbol))
                    {
                        asked.Add(symbol);
                    }
                }
            }

            DateTime now = DateTime.Now;
            List<object> rows = new List<object>();
            foreach (FeedSymbol symbol in asked)
            {
                List<Bar> today = BarsOfDay(symbol, 0);
                if (today.Count == 0)
                {
                    continue;
                }
                // today's bars taken in turn, one a minute; volume is the day's total up to that bar
                int index = (int)now.TimeOfDay.TotalMinutes % today.Count;
                int volume = 0;
                for (int i = 0; i <= index; i++)
                {
                    volume += today[i].Volume;
                }
                Bar bar = today[index];
                rows.Add(new
                {
                    token = symbol.Token,
                    symbol = symbol.Name,
                    exchange = symbol.Segment,
                    series = symbol.Series,
                    segment = symbol.Segment,
                    ltp = bar.Close,
                    volume = volume,
                    ltq = bar.Volume,
                    time = now.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture),
                    open = bar.Open,
                    high = bar.High,
                    low = bar.Low,
                    close = bar.Close
                });
            }
            return JsonConvert.SerializeObject(new { data = rows });
        }

        private string Master(string segment)
        {
            // in symbol order, the order of the program's sorted symbol list
            List<FeedSymbol> sorted = symbols.FindAll(delegate (FeedSymbol symbol) { return symbol.Segment == segment; });
            sorted.Sort(delegate (FeedSymbol a, FeedSymbol b) { return string.Compare(a.Name, b.Name); });
            List<object> rows = new List<object>();
            foreach (FeedSymbol symbol in sorted)
            {
                rows.Add(new { symbol = symbol.Name, token = symbol.Token });
            }
            return (rows.Count == 0) ? null : JsonConvert.SerializeObject(rows);
        }

        // hist{N}.txt: compressed minute bars of the N most recent days before today; {yyyy-MM-dd}.txt: that day's
        private string Backfill(string folder, string name, string file)
        {
            string segments;
            if (!BackfillSegments.TryGetValue(folder, out segments))
            {
                return null;
            }
            FeedSymbol symbol = Find(segments, name);
            if (symbol == null)
            {
                return null;
            }

            Match hist = Regex.Match(file, @"^hist(\d+)\.txt$");
            if (hist.Success)
            {
                List<int> days = new List<int>();
                foreach (Bar bar in symbol.Bars)
                {
                    if (bar.Day < 0 && !days.Contains(bar.Day))
                    {
                        days.Add(bar.Day);
                    }
                }
                days.Sort();
                int count = int.Parse(hist.Groups[1].Value);
                List<string> lines = new List<string>();
                for (int i = Math.Max(0, days.Count - count); i < days.Count; i++)
                {
                    foreach (Bar bar in BarsOfDay(symbol, days[i]))
                    {
                        lines.Add(MinuteLine(symbol, bar));
                    }
                }
                return Compress(string.Join("\n", lines));
            }

            Match date = Regex.Match(file, @"^(\d{4}-\d{2}-\d{2})\.txt$");
            if (date.Success)
            {
                int day = (DateTime.ParseExact(date.Groups[1].Value, "yyyy-MM-dd", CultureInfo.InvariantCulture) - DateTime.Today).Days;
                List<string> lines = new List<string>();
                foreach (Bar bar in BarsOfDay(symbol, day))
                {
                    lines.Add(MinuteLine(symbol, bar));
                }
                return (lines.Count == 0) ? null : string.Join("\n", lines);
            }
            return null;
        }

        // quotes{N}.txt: compressed N most recent daily bars up to today
        private string Quotes(string segment, string name, string file)
        {
            string segments;
            if (!EodSegments.TryGetValue(segment, out segments))
            {
                return null;
            }
            FeedSymbol symbol = Find(segments, name);
            Match quotes = Regex.Match(file, @"^quotes(\d+)\.txt$");
            if (symbol == null || !quotes.Success)
            {
                return null;
            }

            List<Bar> days = DailyBars(symbol);
            int count = int.Parse(quotes.Groups[1].Value);
            List<string> lines = new List<string>();
            for (int i = Math.Max(0, days.Count - count); i < days.Count; i++)
            {
                Bar day = days[i];
                lines.Add(string.Format(CultureInfo.InvariantCulture, "{0},{1:yyyyMMdd},{2},{3},{4},{5},{6},{7}",
                    symbol.Name, DateTime.Today.AddDays(day.Day), day.Open, day.High, day.Low, day.Close, day.Volume, day.OpenInterest));
            }
            return Compress(string.Join("\n", lines));
        }

        // segment, symbol, from, to (yyyy-MM-dd): the daily bars within the range
        private string History(Dictionary<string, string> form)
        {
            string segments;
            if (!EodSegments.TryGetValue(form["segment"], out segments))
            {
                return null;
            }
            FeedSymbol symbol = Find(segments, form["symbol"]);
            if (symbol == null)
            {
                return null;
            }
            DateTime from = DateTime.ParseExact(form["from"], "yyyy-MM-dd", CultureInfo.InvariantCulture);
            DateTime to = DateTime.ParseExact(form["to"], "yyyy-MM-dd", CultureInfo.InvariantCulture);

            List<object> rows = new List<object>();
            foreach (Bar day in DailyBars(symbol))
            {
                DateTime date = DateTime.Today.AddDays(day.Day);
                if (date >= from && date <= to)
                {
                    rows.Add(new
                    {
                        FeedTime = date.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture),
                        openPrice = day.Open,
                        highPrice = day.High,
                        lowPrice = day.Low,
                        closePrice = day.Close,
                        volumne = day.Volume,
                        OI = day.OpenInterest
                    });
                }
            }
            return JsonConvert.SerializeObject(new { data = rows });
        }

        private FeedSymbol Find(string segments, string name)
        {
            foreach (FeedSymbol symbol in symbols)
            {
                if (symbol.Name == name && ("," + segments + ",").IndexOf("," + symbol.Segment + ",") >= 0)
                {
                    return symbol;
                }
            }
            return null;
        }

        private static List<Bar> BarsOfDay(FeedSymbol symbol, int day)
        {
            List<Bar> bars = new List<Bar>();
            foreach (Bar bar in symbol.Bars)
            {
                if (bar.Day == day)
                {
                    bars.Add(bar);
                }
            }
            return bars;
        }

        // One bar a day, from the minute bars (which the data file gives in time order)
        private static List<Bar> DailyBars(FeedSymbol symbol)
        {
            List<Bar> days = new List<Bar>();
            foreach (Bar bar in symbol.Bars)
            {
                Bar day = (days.Count > 0) ? days[days.Count - 1] : null;
                if (day == null || day.Day != bar.Day)
                {
                    day = new Bar();
                    day.Day = bar.Day;
                    day.Open = bar.Open;
                    day.High = bar.High;
                    day.Low = bar.Low;
                    days.Add(day);
                }
                day.High = Math.Max(day.High, bar.High);
                day.Low = Math.Min(day.Low, bar.Low);
                day.Close = bar.Close;
                day.Volume += bar.Volume;
                day.OpenInterest = bar.OpenInterest;
            }
            return days;
        }

        private static string MinuteLine(FeedSymbol symbol, Bar bar)
        {
            return string.Format(CultureInfo.InvariantCulture, "{0},{1:yyyyMMdd},{2:hh\\:mm\\:ss},{3},{4},{5},{6},{7},{8}",
                symbol.Name, DateTime.Today.AddDays(bar.Day), bar.Minute, bar.Open, bar.High, bar.Low, bar.Close, bar.Volume, bar.OpenInterest);
        }

        // As MainForm.DeserializeCompressed reads it: BinaryFormatter string record, LZMA (SevenZipHelper), base64
        private static string Compress(string text)
        {
            MemoryStream stream = new MemoryStream();
            new BinaryFormatter().Serialize(stream, text);
            return Convert.ToBase64String(SevenZipHelper.Compress(stream.ToArray()));
        }

        // Form body: key=value pairs joined by '&', URL-encoded; empty pairs are skipped
        private static Dictionary<string, string> ParseForm(string body)
        {
            Dictionary<string, string> form = new Dictionary<string, string>();
            foreach (string pair in body.Split('&'))
            {
                int equals = pair.IndexOf('=');
                if (equals > 0)
                {
                    form[Decode(pair.Substring(0, equals))] = Decode(pair.Substring(equals + 1));
                }
            }
            return form;
        }

        private static string Decode(string text)
        {
            return Uri.UnescapeDataString(text.Replace('+', ' '));
        }

        // Lines "S,segment,symbol,token,series" and "B,symbol,day,HH:mm,open,high,low,close,volume,oi"; '#' comments
        private static List<FeedSymbol> LoadData(string path)
        {
            List<FeedSymbol> list = new List<FeedSymbol>();
            Dictionary<string, FeedSymbol> byName = new Dictionary<string, FeedSymbol>();
            foreach (string line in File.ReadAllLines(path))
            {
                string[] field = line.Split(',');
                if (field[0] == "S")
                {
                    FeedSymbol symbol = new FeedSymbol();
                    symbol.Segment = field[1];
                    symbol.Name = field[2];
                    symbol.Token = int.Parse(field[3], CultureInfo.InvariantCulture);
                    symbol.Series = field[4];
                    list.Add(symbol);
                    byName[symbol.Name] = symbol;
                }
                else if (field[0] == "B")
                {
                    Bar bar = new Bar();
                    bar.Day = int.Parse(field[2], CultureInfo.InvariantCulture);
                    bar.Minute = TimeSpan.ParseExact(field[3], "hh\\:mm", CultureInfo.InvariantCulture);
                    bar.Open = double.Parse(field[4], CultureInfo.InvariantCulture);
                    bar.High = double.Parse(field[5], CultureInfo.InvariantCulture);
                    bar.Low = double.Parse(field[6], CultureInfo.InvariantCulture);
                    bar.Close = double.Parse(field[7], CultureInfo.InvariantCulture);
                    bar.Volume = int.Parse(field[8], CultureInfo.InvariantCulture);
                    bar.OpenInterest = int.Parse(field[9], CultureInfo.InvariantCulture);
                    byName[field[1]].Bars.Add(bar);
                }
            }
            return list;
        }
    }
}
