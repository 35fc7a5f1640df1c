// Stand-in for the servers the program talks to, one HttpListener for every host it names (reached through
// http_proxy, so Request.Url keeps the real host): the sign-in service (register, login, logout), the
// billing/subscription service ("connected" answers unpaid; only a test's own SetPaid call makes a user paid)
// and the sync servers (head, history, push, pull, pull_binary). A plain stand-in: accounts, sessions and sync
// logs live in memory; the "email with login details" is written to Mail.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Security;
using System.Text;
using System.Threading;

namespace ccToDoStubServer
{
    public class StubServer
    {
        // every log begins with the root context, as ccTodoLib opens every local log
        const string Root = "00000000000000000000000000000000 root";
        const string BadToken = "Invalid Sync Token";

        class Account
        {
            public string Name, Email, Password, UserId;
            public bool Paid;
            public List<string> Log = new List<string> { Root };
        }

        public TextWriter Mail = Console.Out;

        private readonly int port;
        private HttpListener listener;
        private readonly object sync = new object();
        private readonly Dictionary<string, Account> byEmail = new Dictionary<string, Account>(StringComparer.OrdinalIgnoreCase);
        private readonly Dictionary<string, Account> byId = new Dictionary<string, Account>();
        private readonly Dictionary<string, string> sessions = new Dictionary<string, string>();   // token -> userid

        public StubServer(int port)
        {
            this.port = port;
        }

        public void Start()
        {
            listener = new HttpListener();
            listener.Prefixes.Add("http://*:" + port + "/");
            listener.Start();
            HttpListener l = listener;
            Thread t = new Thread(() => Loop(l));
            t.IsBackground = true;
            t.Start();
        }

        public void Stop()
        {
            if (listener != null)
                listener.Close();
            listener = null;
        }

        public void SetPaid(string email, bool paid)
        {
            lock (sync)
                byEmail[email].Paid = paid;
        }

        private void Loop(HttpListener l)
        {
            while (true)
            {
                HttpListenerContext c;
                try { c = l.GetContext(); }
                catch { return; }
                ThreadPool.QueueUserWorkItem(_ => Handle(c));
            }
        }

        private void Handle(HttpListenerContext c)
        {
            int code = 200;
            string type = "text/xml; charset=utf-8", body;
            try
            {
                Uri url = c.Request.Url;
                Dictionary<string, string> q = ParseQuery(url.Query);
                string post = "";
                if (c.Request.HasEntityBody)
                    using (StreamReader r = new StreamReader(c.Request.InputStream, Encoding.UTF8))
                        post = r.ReadToEnd();
                lock (sync)
                    body = Answer(url.Host.ToLowerInvariant() + url.AbsolutePath, q, post, ref code, ref type);
            }
            catch (Exception e)
            {
                code = 500;
                type = "text/plain";
                body = e.Message;
            }
            byte[] bytes = Encoding.UTF8.GetBytes(body);
            c.Response.StatusCode = code;
            c.Response.ContentType = type;
            c.Response.ContentLength64 = bytes.Length;
            c.Response.OutputStream.Write(bytes, 0, bytes.Length);
            c.Response.Close();
        }

        private string Answer(string page, Dictionary<string, string> q, string post, ref int code, ref string type)
        {
            Account user = null;
            string token = Arg(q, "token");
            bool session = sessions.ContainsKey(token) && sessions[token] == Arg(q, "userid");
            if (session)
                user = byId[sessions[token]];
            switch (page)
            {
                case "register.taskservice.example/":
                    return Register(Arg(q, "name"), Arg(q, "email"));
                case "sync.taskservice.example/login.php":
                    return Login(Arg(q, "email"), Arg(q, "password"));
                case "sync.taskservice.example/logout.php":
                    if (session)
                        sessions.Remove(token);
                    return Result(session, "", session ? "" : BadToken);
                case "head.dradavan.com/":
                    {
                        Account owner;
                        bool paid = byId.TryGetValue(Arg(q, "userid"), out owner) && owner.Paid;
                        return Result(session, " connected=\"" + Bool(paid) + "\"", session ? Id(user.Log[user.Log.Count - 1]) : BadToken);
                    }
                case "www.dradavan.com/":
                    type = "text/plain";
                    return "dradaVan";
            }
            type = "text/plain";
            if (!page.StartsWith("sync.dradavan.com/") && page != "sync.taskservice.example/pull_binary.php")
            {
                code = 404;
                return "Not found";
            }
            if (!session)
            {
                code = 403;
                return BadToken;
            }
            switch (page)
            {
                case "sync.taskservice.example/pull_binary.php":
                    type = "application/octet-stream";
                    return string.Join("\n", user.Log) + "\n";
                case "sync.dradavan.com/history.php":
                    {
                        // ids from "from" back to the root, newest first, at most count
                        int from = IndexOf(user.Log, Arg(q, "from")), count;
                        if (!int.TryParse(Arg(q, "count"), out count))
                            count = int.MaxValue;
                        if (from < 0)
                            break;
                        List<string> ids = new List<string>();
                        for (int i = from; i >= 0 && ids.Count < count; i--)
                            ids.Add(Id(user.Log[i]));
                        return string.Join("\n", ids);
                    }
                case "sync.dradavan.com/push.php":
                    // append the contexts the server lacks
                    foreach (string raw in post.Split('\n'))
                    {
                        string line = raw.TrimEnd('\r');
                        if (line != "" && IndexOf(user.Log, Id(line)) < 0)
                            user.Log.Add(line);
                    }
                    return Id(user.Log[user.Log.Count - 1]);
                case "sync.dradavan.com/pull.php":
                    {
                        // the contexts after "from" through "to" (the head)
                        int from = IndexOf(user.Log, Arg(q, "from"));
                        int to = Arg(q, "to") == "head" ? user.Log.Count - 1 : IndexOf(user.Log, Arg(q, "to"));
                        if (from < 0 || to < 0)
                            break;
                        StringBuilder sb = new StringBuilder();
                        for (int i = from + 1; i <= to; i++)
                            sb.Append(user.Log[i]).Append('\n');
                        return sb.ToString();
                    }
            }
            code = 404;
            return "Not found";
        }

        private string Register(string name, string email)
        {
            if (email.Trim() == "")
                return Result(false, "", "Please enter an email address");
            if (byEmail.ContainsKey(email))
                return Result(false, "", "The email address " + email + " is already registered");
            Account a = new Account { Name = name, Email = email, UserId = Guid.NewGuid().ToString("N"), Password = Guid.NewGuid().ToString("N").Substring(0, 8) };
            byEmail[email] = a;
            byId[a.UserId] = a;
            Mail.WriteLine("To: " + email + "\nSubject: Your login details\n\nHello " + name + ",\nyour account has been created.\nEmail: " + email + "\nPassword: " + a.Password + "\n");
            Mail.Flush();
            return Result(true, "", "Registered " + email);
        }

        private string Login(string email, string password)
        {
            Account a;
            if (!byEmail.TryGetValue(email, out a) || a.Password != password)
                return Result(false, "", "<synctoken>Login failed. Reason: Email or password is unrecognized</synctoken>", false);
            string token = Guid.NewGuid().ToString("N");
            sessions[token] = a.UserId;
            return Result(true, " userid=\"" + a.UserId + "\" connected=\"" + Bool(a.Paid) + "\"",
                "<synctoken>" + token + "</synctoken><email>" + SecurityElement.Escape(a.Email) + "</email>", false);
        }

        private static string Result(bool status, string attributes, string text, bool escape = true)
        {
            return "<result status=\"" + Bool(status) + "\"" + attributes + ">" + (escape ? SecurityElement.Escape(text) : text) + "</result>";
        }

        private static string Bool(bool b)
        {
            return b ? "true" : "false";
        }

        private static string Id(string line)
        {
            return line.Length > 32 ? line.Substring(0, 32) : line;
        }

        private static int IndexOf(List<string> log, string id)
        {
            return log.FindIndex(line => Id(line) == id);
        }

        private static string Arg(Dictionary<string, string> q, string name)
        {
            string v;
            return q.TryGetValue(name, out v) ? v : "";
        }

        private static Dictionary<string, string> ParseQuery(string query)
        {
            Dictionary<string, string> q = new Dictionary<string, string>();
            foreach (string pair in query.TrimStart('?').Split('&'))
            {
                int eq = pair.IndexOf('=');
                if (pair == "")
                    continue;
                string key = eq < 0 ? pair : pair.Substring(0, eq);
                q[Uri.UnescapeDataString(key.Replace('+', ' '))] = eq < 0 ? "" : Uri.UnescapeDataString(pair.Substring(eq + 1).Replace('+', ' '));
            }
            return q;
        }
    }

    class Program
    {
        static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 8642;
            StubServer server = new StubServer(port);
            server.Start();
            Console.WriteLine("ccToDoStubServer listening on http://*:" + port + "/");
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
