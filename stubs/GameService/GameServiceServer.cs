// Stand-in for the game's web service (api.php actions, the IP look-ups and the ad settings service): a small
// HTTP server on 127.0.0.1 that the HTTP proxy setting points the game's requests at. It answers by the URL's
// path and query, whatever the host, and keeps the accounts it is given in memory, and in a file when it has one.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;

namespace GameService
{
    /// <summary>
    /// A small HTTP server on the loopback address. Start accepts connections on a background
    /// thread and serves each on a task. Each request's head is read up to the blank line and its
    /// body by Content-Length; its absolute URL is logged, and its query and POST form are merged.
    /// Requests with an Action parameter go to the account actions, which answer small JSON objects
    /// with numeric codes; "/Adapi" gives the AdSettings text, a URL in Files gives those bytes,
    /// "/" or "/ip" gives the caller's address, and anything else gets 404. Accounts are keyed by
    /// e-mail without regard to case. New user ids count up from the highest one loaded. Pass-codes
    /// are lower-case MD5 hex and are compared without regard to case. Each change to an account is
    /// written to the accounts file, when there is one, under a lock on the account table.
    /// </summary>
    public sealed class Account
    {
        public string UserID, EmailID, Passcode, Firstname, Lastname, ProfileType;
        public bool Verified;
        public DateTime Created;
        public List<string> Devices = new List<string>();
    }

    public sealed class GameServiceServer : IDisposable
    {
        public const string DateFormat = "dd-MMM-yyyy HH:mm:ss";

        private static readonly JsonSerializerOptions jsonOptions = new JsonSerializerOptions { IncludeFields = true, WriteIndented = true };
        private readonly TcpListener listener;
        private readonly Dictionary<string, Account> accounts = new Dictionary<string, Account>(StringComparer.OrdinalIgnoreCase);
        private readonly string accountsFile;
        private int lastUserID;
        private volatile bool stopped;

        /// <summary>accountsFile: a JSON file that keeps the accounts between starts, read here if it exists and
        /// written whenever an account changes; null keeps them in memory only.</summary>
        public GameServiceServer(int port = 0, string accountsFile = null)
        {
            this.accountsFile = accountsFile;
            if (accountsFile != null && File.Exists(accountsFile))
            {
                foreach (Account account in JsonSerializer.Deserialize<List<Account>>(File.ReadAllText(accountsFile), jsonOptions))
                {
                    accounts[account.EmailID] = account;
                    lastUserID = Math.Max(lastUserID, int.Parse(account.UserID, CultureInfo.InvariantCulture));
                }
            }
            listener = new TcpListener(IPAddress.Loopback, port);
            Port = port;
            Country = RegionInfo.CurrentRegion.Name == "IV" ? string.Empty : RegionInfo.CurrentRegion.ThreeLetterISORegionName;
            VerificationPeriod = TimeSpan.FromDays(1);
            Requests = new List<string>();
            Files = new Dictionary<string, byte[]>();
        }

        /// <summary>A server with the settings of the environment: GAME_SERVICE_ACCOUNTS, its accounts file (default
        /// &lt;temp&gt;/game-service/accounts.json), and GAME_SERVICE_VERIFICATION, its verification period in seconds (default a day).</summary>
        public static GameServiceServer FromEnvironment(int port = 0)
        {
            GameServiceServer server = new GameServiceServer(port, Environment.GetEnvironmentVariable("GAME_SERVICE_ACCOUNTS")
                ?? Path.Combine(Path.GetTempPath(), "game-service", "accounts.json"));
            string seconds = Environment.GetEnvironmentVariable("GAME_SERVICE_VERIFICATION");
            if (seconds != null)
                server.VerificationPeriod = TimeSpan.FromSeconds(double.Parse(seconds, CultureInfo.InvariantCulture));
            return server;
        }

        public int Port { get; private set; }

        public string ProxyUrl { get { return "http://127.0.0.1:" + Port; } }

        /// <summary>The text the ad settings request (Sync.asmx/Adapi) answers; null answers an error.</summary>
        public string AdSettings { get; set; }

        /// <summary>The country ip2details answers (ISO 3166-1 alpha-3, as the game keeps it).</summary>
        public string Country { get; set; }

        /// <summary>How long an unverified e-mail account may play before user_verification says the time is exceeded.</summary>
        public TimeSpan VerificationPeriod { get; set; }

        /// <summary>Every request's absolute URL (pass-codes included), in arrival order.</summary>
        public List<string> Requests { get; private set; }

        /// <summary>Other content it was given (e.g. a profile photo), by absolute URL.</summary>
        public Dictionary<string, byte[]> Files { get; private set; }

        public void Start()
        {
            listener.Start();
            Port = ((IPEndPoint)listener.LocalEndpoint).Port;
            new Thread(AcceptLoop) { IsBackground = true, Name = "GameService" }.Start();
        }

        public void Dispose()
        {
            stopped = true;
            listener.Stop();
        }

        public Account AddAccount(string email, string password, string firstName, string lastName, bool verified = true, string profileType = "EMail")
        {
            lock (accounts)
            {
                return Register(email, MD5Hex(password), firstName, lastName, profileType, verified);
            }
        }

        public Account GetAccount(string email)
        {
            lock (accounts)
            {
                Account account;
                return accounts.TryGetValue(email, out account) ? account : null;
            }
        }

        /// <summary>What following the link of the verification mail does.</summary>
        public bool Verify(string email)
        {
            Account account = GetAccount(email);
            if (account != null)
            {
                account.Verified = true;
                Save();
            }
            return account != null;
        }

        /// <summary>The pass-code the game sends: the MD5 of the UTF-8 password in lower-case hex.</summary>
        public static string MD5Hex(string text)
        {
            return Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(text ?? string.Empty))).ToLowerInvariant();
        }

        private Account Register(string email, string passcode, string firstName, string lastName, string profileType, bool verified)
        {
            Account account = new Account
            {
                UserID = (++lastUserID).ToString(CultureInfo.InvariantCulture),
                EmailID = email, Passcode = passcode.ToLowerInvariant(), Firstname = firstName, Lastname = lastName,
                ProfileType = profileType, Verified = verified, Created = DateTime.UtcNow
            };
            accounts[email] = account;
            Save();
            return account;
        }

        private void Save()
        {
            if (accountsFile == null)
                return;
            lock (accounts)
            {
                Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(accountsFile)));
                File.WriteAllText(accountsFile, JsonSerializer.Serialize(accounts.Values, jsonOptions));
            }
        }

        #region HTTP

        private void AcceptLoop()
        {
            while (!stopped)
            {
                TcpClient client;
                try
                {
                    client = listener.AcceptTcpClient();
                }
                catch (Exception)
                {
                    return;
                }
                Task.Run(() => Serve(client));
            }
        }

        private void Serve(TcpClient client)
        {
            using (client)
            {
                try
                {
                    NetworkStream stream = client.GetStream();
                    string head = ReadHead(stream);
                    string[] lines = head.Split("\r\n");
                    string[] requestLine = lines[0].Split(' ');
                    int length = 0;
                    string host = "localhost";
                    foreach (string line in lines)
                    {
                        int colon = line.IndexOf(':');
                        if (colon <= 0)
                            continue;
                        string name = line.Substring(0, colon).Trim().ToLowerInvariant();
                        if (name == "content-length")
                            length = int.Parse(line.Substring(colon + 1).Trim(), CultureInfo.InvariantCulture);
                        else if (name == "host")
                            host = line.Substring(colon + 1).Trim();
                    }
                    byte[] body = new byte[length];
                    for (int read = 0; read < length; )
                    {
                        int n = stream.Read(body, read, length - read);
                        if (n == 0)
                            break;
                        read += n;
                    }
                    string target = requestLine[1];
                    Uri uri = target.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || target.StartsWith("https://", StringComparison.OrdinalIgnoreCase)
                        ? new Uri(target) : new Uri("http://" + host + target);
                    lock (Requests)
                    {
                        Requests.Add(uri.AbsoluteUri);
                    }
                    Dictionary<string, string> query = ParseForm(uri.Query.TrimStart('?'));
                    if (requestLine[0] == "POST")
                    {
                        foreach (KeyValuePair<string, string> pair in ParseForm(Encoding.UTF8.GetString(body)))
                            query[pair.Key] = pair.Value;
                    }
                    string remote = ((IPEndPoint)client.Client.RemoteEndPoint).Address.ToString();
                    int status = 200;
                    string contentType = "text/plain; charset=utf-8";
                    string answer = null;
                    byte[] file = null;
                    if (requestLine[0] != "GET" && requestLine[0] != "POST")
                    {
                        status = 405;
                        answer = "method not allowed";
                    }
                    else if (query.ContainsKey("Action"))
                    {
                        answer = Act(query, remote);
                        contentType = "application/json; charset=utf-8";
                        if (answer == null)
                        {
                            status = 400;
                            answer = Json("code", "400");
                        }
                    }
                    else if (uri.AbsolutePath.EndsWith("/Adapi", StringComparison.OrdinalIgnoreCase))
                    {
                        answer = AdSettings ?? "{\"Error\":{\"Type\":\"NoData\",\"Message\":\"no ad settings\"}}";
                    }
                    else if (Files.TryGetValue(uri.AbsoluteUri, out file))
                    {
                        contentType = "application/octet-stream";
                    }
                    else if (uri.AbsolutePath == "/" || uri.AbsolutePath == "/ip")
                    {
                        answer = remote;
                    }
                    else
                    {
                        status = 404;
                        answer = "not found";
                    }
                    byte[] bytes = answer != null ? Encoding.UTF8.GetBytes(answer) : file;
                    string reply = "HTTP/1.1 " + status + (status == 200 ? " OK" : " Error") + "\r\nContent-Type: " + contentType +
                        "\r\nContent-Length: " + bytes.Length + "\r\nConnection: close\r\n\r\n";
                    stream.Write(Encoding.ASCII.GetBytes(reply));
                    stream.Write(bytes);
                }
                catch (Exception ex) when (ex is IOException || ex is SocketException || ex is FormatException || ex is IndexOutOfRangeException)
                {
                }
            }
        }

        private static string ReadHead(Stream stream)
        {
            StringBuilder head = new StringBuilder();
            int b;
            while ((b = stream.ReadByte()) >= 0)
            {
                head.Append((char)b);
                if (head.Length >= 4 && head[head.Length - 1] == '\n' && head.ToString(head.Length - 4, 4) == "\r\n\r\n")
                    break;
            }
            return head.ToString();
        }

        private static Dictionary<string, string> ParseForm(string text)
        {
            Dictionary<string, string> form = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            foreach (string pair in text.Split('&', StringSplitOptions.RemoveEmptyEntries))
            {
                int eq = pair.IndexOf('=');
                string name = eq < 0 ? pair : pair.Substring(0, eq);
                string value = eq < 0 ? string.Empty : pair.Substring(eq + 1);
                form[Uri.UnescapeDataString(name.Replace('+', ' '))] = Uri.UnescapeDataString(value.Replace('+', ' '));
            }
            return form;
        }

        private static string Json(params string[] pairs)
        {
            StringBuilder json = new StringBuilder("{");
            for (int i = 0; i < pairs.Length; i += 2)
            {
                if (i > 0)
                    json.Append(',');
                json.Append(Quote(pairs[i])).Append(':').Append(Quote(pairs[i + 1]));
            }
            return json.Append('}').ToString();
        }

        private static string Quote(string text)
        {
            StringBuilder quoted = new StringBuilder("\"");
            foreach (char c in text ?? string.Empty)
            {
                if (c == '"' || c == '\\')
                    quoted.Append('\\').Append(c);
                else if (c < ' ')
                    quoted.Append("\\u").Append(((int)c).ToString("x4"));
                else
                    quoted.Append(c);
            }
            return quoted.Append('"').ToString();
        }

        #endregion // HTTP

        #region Actions

        private string Act(Dictionary<string, string> q, string remote)
        {
            string action = q["Action"];
            if (action == "ip2details")
                return Json("status", "success", "query", remote, "country", Country);
            if (action == "verifyreceipt")
                return Json("code", "310", "status", "invalid");
            string email = Get(q, "EmailID");
            lock (accounts)
            {
                Account account;
                accounts.TryGetValue(email, out account);
                switch (action)
                {
                    case "check_user":
                        if (email.Length == 0)
                            return Json("code", "202");
                        return Json("code", account != null ? "207" : "204");
                    case "registration":
                        if (account != null)
                            return Json("code", "207");
                        if (email.Length == 0 || Get(q, "Firstname").Length == 0 || Get(q, "Passcode").Length == 0)
                            return Json("code", "301");
                        string type = Get(q, "ProfileType");
                        account = Register(email, Get(q, "Passcode"), Get(q, "Firstname"), Get(q, "Lastname"), type, type == "Facebook");
                        return Json("code", "101", "UserID", account.UserID);
                    case "authentication":
                        if (account == null)
                            return Json("code", "202");
                        if (!string.Equals(account.Passcode, Get(q, "Passcode"), StringComparison.OrdinalIgnoreCase))
                            return Json("code", "201");
                        return Json("UserID", account.UserID, "EmailID", account.EmailID, "Firstname", account.Firstname,
                            "Lastname", account.Lastname, "datetime", account.Created.ToString(DateFormat, CultureInfo.InvariantCulture),
                            "Verified", account.Verified ? "Yes" : "No");
                    case "user_verification":
                        if (account == null)
                            return Json("code", "204");
                        if (account.Verified)
                            return Json("code", "120");
                        return Json("code", "220", "TimeExceed", DateTime.UtcNow - account.Created >= VerificationPeriod ? "Yes" : "No");
                    case "resend_verifcation":
                        if (account == null || account.Verified)
                            return Json("code", "309");
                        return Json("code", "109");
                    case "profile_update":
                        if (account == null || account.UserID != Get(q, "UserID") || Get(q, "Firstname").Length == 0)
                            return Json("code", "302");
                        account.Firstname = Get(q, "Firstname");
                        account.Lastname = Get(q, "Lastname");
                        Save();
                        return Json("code", "102");
                    case "forgot_password":
                        return Json("code", account != null ? "104" : "304");
                    case "change_password":
                        if (account == null || account.UserID != Get(q, "UserID") || Get(q, "New").Length == 0)
                            return Json("code", "303");
                        if (!string.Equals(account.Passcode, Get(q, "Current"), StringComparison.OrdinalIgnoreCase))
                            return Json("code", "201");
                        account.Passcode = Get(q, "New").ToLowerInvariant();
                        Save();
                        return Json("code", "103");
                    case "device_details":
                        string device = Get(q, "UDID").Length > 0 ? Get(q, "UDID") : Get(q, "MacAddress");
                        if (account == null || device.Length == 0 || Get(q, "Platform").Length == 0)
                            return Json("code", "201");
                        if (!account.Devices.Contains(device))
                        {
                            account.Devices.Add(device);
                            Save();
                        }
                        return Json("code", "100");
                }
            }
            return null;
        }

        private static string Get(Dictionary<string, string> q, string name)
        {
            string value;
            return q.TryGetValue(name, out value) ? value.Trim() : string.Empty;
        }

        #endregion // Actions
    }
}
