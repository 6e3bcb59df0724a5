// Stand-in for the recruitment service's REST API and its sign-in, for local runs and tests:
// an HttpListener on 127.0.0.1 serving /oAuth/Token and the /v1.1/ API from in-memory state.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace NorreTecService
{
    public class RecruitmentService
    {
        private const int MaxFilesPerCandidate = 5;
        private const int TokenLifetimeSeconds = 3600;
        private static readonly Encoding Latin1 = Encoding.GetEncoding("ISO-8859-1");

        private readonly object _sync = new object();
        private readonly Dictionary<string, string> _passwords = new Dictionary<string, string>();
        private readonly Dictionary<string, Tuple<string, DateTime>> _tokens = new Dictionary<string, Tuple<string, DateTime>>();
        private readonly List<Company> _companies = new List<Company>();
        private readonly List<Recruitment> _recruitments = new List<Recruitment>();
        private readonly List<Candidate> _candidates = new List<Candidate>();
        private readonly List<Application> _applications = new List<Application>();
        private HttpListener _listener;

        public RecruitmentService(string seedFile)
        {
            var seed = JObject.Parse(File.ReadAllText(seedFile, Encoding.UTF8));
            foreach (var u in seed["users"])
            {
                _passwords[(string)u["name"]] = (string)u["password"];
            }
            foreach (var c in seed["companies"])
            {
                int companyId = (int)c["id"];
                _companies.Add(new Company
                {
                    Id = companyId,
                    Name = (string)c["name"],
                    Users = c["users"].ToObject<List<string>>(),
                    Forbidden = c["forbidden"].ToObject<List<string>>()
                });
                _recruitments.AddRange(c["recruitments"].Select(r => new Recruitment
                {
                    Id = (int)r[0],
                    CompanyId = companyId,
                    Name = (string)r[1],
                    City = (string)r[2],
                    Owner = r.Count() > 3 ? (string)r[3] : null
                }));
            }
            foreach (var c in seed["candidates"])
            {
                var candidate = c.ToObject<Candidate>();
                _candidates.Add(candidate);
                foreach (int recruitmentId in c["recruitments"])
                {
                    _applications.Add(new Application { Id = _applications.Count + 1, RecruitmentId = recruitmentId, CandidateId = candidate.Id });
                }
            }
        }

        /// <summary>
        /// When set, one line per request goes there.
        /// </summary>
        public TextWriter Log { get; set; }

        /// <summary>
        /// A copy of the candidates, taken under the lock.
        /// </summary>
        public List<Candidate> Candidates
        {
            get { lock (_sync) { return _candidates.ToList(); } }
        }

        public List<Application> Applications
        {
            get { lock (_sync) { return _applications.ToList(); } }
        }

        public void Start(int port)
        {
            _listener = new HttpListener();
            _listener.Prefixes.Add(string.Format("http://127.0.0.1:{0}/", port));
            _listener.Start();
            new Thread(Listen) { IsBackground = true }.Start(_listener);
        }

        public void Stop()
        {
            if (_listener != null)
            {
                _listener.Close();
                _listener = null;
            }
        }

        private void Listen(object state)
        {
            var listener = (HttpListener)state;
            while (true)
            {
                HttpListenerContext context;
                try
                {
                    context = listener.GetContext();
                }
                catch (Exception)
                {
                    // The listener was closed.
                    return;
                }
                ThreadPool.QueueUserWorkItem(_ => Handle(context));
            }
        }

        private void Handle(HttpListenerContext context)
        {
            var request = context.Request;
            int status = 200;
            string type = "text/plain";
            string text;
            try
            {
                byte[] body;
                using (var buffer = new MemoryStream())
                {
                    request.InputStream.CopyTo(buffer);
                    body = buffer.ToArray();
                }
                object result;
                lock (_sync)
                {
                    result = Dispatch(request, body);
                }
                text = result as string;
                if (text == null)
                {
                    text = JsonConvert.SerializeObject(result);
                    type = "application/json";
                }
            }
            catch (ServiceError e)
            {
                status = e.Status;
                text = JsonConvert.SerializeObject(new[] { e.Body });
                type = "application/json";
            }
            catch (Exception e)
            {
                status = 500;
                text = JsonConvert.SerializeObject(new[] { new { errorCode = "InternalError", message = e.Message } });
                type = "application/json";
            }
            if (Log != null)
            {
                Log.WriteLine("{0} {1} -> {2}", request.HttpMethod, request.Url.PathAndQuery, status);
            }
            try
            {
                var bytes = Encoding.UTF8.GetBytes(text);
                context.Response.StatusCode = status;
                context.Response.ContentType = type + "; charset=utf-8";
                context.Response.ContentLength64 = bytes.Length;
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
            }
            catch (Exception)
            {
                // The client went away.
            }
        }

        private object Dispatch(HttpListenerRequest request, byte[] body)
        {
            var path = request.Url.AbsolutePath.TrimEnd('/');
            if (request.HttpMethod == "POST" && path.Equals("/oAuth/Token", StringComparison.OrdinalIgnoreCase))
            {
                return SignIn(ParseForm(Encoding.UTF8.GetString(body)));
            }
            if (!path.StartsWith("/v1.1/", StringComparison.OrdinalIgnoreCase))
            {
                throw NotFound("Nie ma takiego adresu.");
            }
            var user = Authenticate(request);
            var route = request.HttpMethod + " " + path.Substring(6);
            int id;
            if (Is(route, "GET Account/Companies", out id))
            {
                return _companies.Where(c => c.Users.Contains(user)).Select(c => new { companyId = c.Id, companyName = c.Name });
            }
            if (Is(route, "GET Recruitments", out id))
            {
                return GetRecruitments(CompanyOf(request, user), user, request);
            }
            if (Is(route, "POST Candidates", out id))
            {
                return AddCandidate(CompanyOf(request, user), JObject.Parse(Encoding.UTF8.GetString(body)));
            }
            if (Is(route, @"POST Candidates/(\d+)/CustomFiles", out id))
            {
                return AddFiles(FindCandidate(CompanyOf(request, user), id), FileKind.CustomFile, request.ContentType, body);
            }
            if (Is(route, @"POST Candidates/(\d+)/CvFiles/\w+", out id))
            {
                return AddFiles(FindCandidate(CompanyOf(request, user), id), FileKind.Resume, request.ContentType, body);
            }
            if (Is(route, @"POST Recruitments/(\d+)/CandidateApplications", out id))
            {
                return AddApplication(CompanyOf(request, user), id, JObject.Parse(Encoding.UTF8.GetString(body)));
            }
            if (Is(route, @"GET Candidates/(\d+)/Recruitments", out id))
            {
                var candidate = FindCandidate(CompanyOf(request, user), id);
                return _applications.Where(a => a.CandidateId == candidate.Id)
                    .Select(a => new { candidateApplicationId = a.Id, recruitmentId = a.RecruitmentId, candidateId = a.CandidateId });
            }
            throw NotFound("Nie ma takiego adresu.");
        }

        private static bool Is(string route, string pattern, out int id)
        {
            var match = Regex.Match(route, "^" + pattern + "$", RegexOptions.IgnoreCase);
            id = match.Success && match.Groups.Count > 1 ? int.Parse(match.Groups[1].Value) : 0;
            return match.Success;
        }

        private object SignIn(Dictionary<string, string> form)
        {
            string user, password, expected;
            form.TryGetValue("username", out user);
            form.TryGetValue("password", out password);
            string grant;
            form.TryGetValue("grant_type", out grant);
            if (grant != "password" || user == null || !_passwords.TryGetValue(user, out expected) || expected != password)
            {
                throw new ServiceError(400, "InvalidGrant", "Nieprawidłowa nazwa użytkownika lub hasło.");
            }
            var token = Guid.NewGuid().ToString("N");
            _tokens[token] = Tuple.Create(user, DateTime.UtcNow.AddSeconds(TokenLifetimeSeconds));
            return new { access_token = token, expires_in = TokenLifetimeSeconds };
        }

        private string Authenticate(HttpListenerRequest request)
        {
            var header = request.Headers["Authorization"] ?? string.Empty;
            Tuple<string, DateTime> entry;
            if (!header.StartsWith("Bearer ") || !_tokens.TryGetValue(header.Substring(7).Trim(), out entry) || entry.Item2 < DateTime.UtcNow)
            {
                throw new ServiceError(401, "InvalidToken", "Brak ważnego tokenu dostępu.");
            }
            return entry.Item1;
        }

        private Company CompanyOf(HttpListenerRequest request, string user)
        {
            int companyId;
            if (!int.TryParse(request.QueryString["companyId"], out companyId))
            {
                throw new ServiceError(400, "InvalidCompanyId", "Brak poprawnego parametru companyId.");
            }
            var company = _companies.FirstOrDefault(c => c.Id == companyId);
            if (company == null)
            {
                throw NotFound("Nie ma takiej firmy.");
            }
            if (!company.Users.Contains(user) || company.Forbidden.Contains(user))
            {
                throw new ServiceError(401, "AccessDenied", "Brak dostępu do firmy.");
            }
            return company;
        }

        private Candidate FindCandidate(Company company, int id)
        {
            var candidate = _candidates.FirstOrDefault(c => c.Id == id && c.CompanyId == company.Id);
            if (candidate == null)
            {
                throw NotFound("Nie ma takiego kandydata.");
            }
            return candidate;
        }

        private object GetRecruitments(Company company, string user, HttpListenerRequest request)
        {
            int offset, limit;
            if (!int.TryParse(request.QueryString["Offset"] ?? "0", out offset) || offset < 0
                || !int.TryParse(request.QueryString["Limit"] ?? "100", out limit) || limit < 0)
            {
                throw new ServiceError(400, "InvalidPaging", "Niepoprawne parametry Offset lub Limit.");
            }
            var prefix = request.QueryString["Prefix"] ?? string.Empty;
            var found = _recruitments
                .Where(r => r.CompanyId == company.Id && r.Name.StartsWith(prefix, StringComparison.OrdinalIgnoreCase))
                .ToList();
            return new
            {
                recruitments = found.Skip(offset).Take(limit).Select(r =>
                {
                    int count = _applications.Count(a => a.RecruitmentId == r.Id);
                    return new
                    {
                        id = r.Id,
                        isHiddenRecruitment = false,
                        recruitmentName = r.Name,
                        externalNumber = "REK/" + r.Id,
                        city = r.City,
                        candidatesCount = count,
                        candidatesNotReadCount = count,
                        isCurrentUserRecruitment = r.Owner == user
                    };
                }),
                totalRowsCount = found.Count
            };
        }

        private object AddCandidate(Company company, JObject body)
        {
            var mail = Field(body, "Mail");
            if (string.IsNullOrWhiteSpace(mail))
            {
                throw new ServiceError(400, "InvalidMail", "Brak adresu e-mail kandydata.");
            }
            var existing = _candidates.FirstOrDefault(c => c.CompanyId == company.Id && string.Equals(c.Mail, mail, StringComparison.OrdinalIgnoreCase));
            if (existing != null)
            {
                throw new ServiceError(400, "CandidateAlreadyExists", "Kandydat o tym adresie e-mail już istnieje.", existing.Id);
            }
            var candidate = new Candidate
            {
                CompanyId = company.Id,
                Id = _candidates.Select(c => c.Id).DefaultIfEmpty().Max() + 1,
                FirstName = Field(body, "FirstName"),
                LastName = Field(body, "LastName"),
                Mail = mail
            };
            _candidates.Add(candidate);
            return candidate.Id.ToString();
        }

        private static string Field(JObject body, string name)
        {
            var token = body.GetValue(name, StringComparison.OrdinalIgnoreCase);
            return token == null ? null : (string)token;
        }

        /// <summary>
        /// Keeps the name and size of every file part of a multipart/form-data body.
        /// </summary>
        private object AddFiles(Candidate candidate, FileKind kind, string contentType, byte[] body)
        {
            var boundary = Regex.Match(contentType ?? string.Empty, "boundary=\"?([^\";]+)");
            if (!boundary.Success)
            {
                throw new ServiceError(400, "InvalidContent", "Oczekiwano treści multipart/form-data.");
            }
            // Latin-1 maps each byte to one char, so string lengths are byte counts.
            var text = Latin1.GetString(body);
            var delimiter = "--" + boundary.Groups[1].Value;
            var files = new List<StoredFile>();
            foreach (var part in text.Split(new[] { delimiter }, StringSplitOptions.None).Skip(1))
            {
                int headerEnd = part.IndexOf("\r\n\r\n", StringComparison.Ordinal);
                if (headerEnd < 0)
                {
                    continue;
                }
                var name = Regex.Match(part.Substring(0, headerEnd), "filename=\"([^\"]*)\"");
                if (name.Success)
                {
                    // The part's data ends with the line break before the next delimiter.
                    files.Add(new StoredFile
                    {
                        Name = Encoding.UTF8.GetString(Latin1.GetBytes(name.Groups[1].Value)),
                        Size = part.Length - headerEnd - 4 - 2,
                        Kind = kind
                    });
                }
            }
            if (files.Count == 0)
            {
                throw new ServiceError(400, "NoFile", "Brak pliku w żądaniu.");
            }
            if (candidate.Files.Count + files.Count > MaxFilesPerCandidate)
            {
                throw new ServiceError(400, "MaxFilesCountLimitExhausted", "Przekroczono limit plików kandydata.");
            }
            candidate.Files.AddRange(files);
            return string.Empty;
        }

        private object AddApplication(Company company, int recruitmentId, JObject body)
        {
            if (!_recruitments.Any(r => r.Id == recruitmentId && r.CompanyId == company.Id))
            {
                throw NotFound("Nie ma takiej rekrutacji.");
            }
            int candidateId;
            int.TryParse(Field(body, "Id"), out candidateId);
            var candidate = FindCandidate(company, candidateId);
            if (_applications.Any(a => a.CandidateId == candidate.Id && a.RecruitmentId == recruitmentId))
            {
                throw new ServiceError(400, "ApplicationExists", "Kandydat już bierze udział w tej rekrutacji.");
            }
            var application = new Application
            {
                Id = _applications.Select(a => a.Id).DefaultIfEmpty().Max() + 1,
                RecruitmentId = recruitmentId,
                CandidateId = candidate.Id
            };
            _applications.Add(application);
            return application.Id.ToString();
        }

        private static Dictionary<string, string> ParseForm(string body)
        {
            var form = new Dictionary<string, string>();
            foreach (var pair in body.Split(new[] { '&' }, StringSplitOptions.RemoveEmptyEntries))
            {
                var parts = pair.Split(new[] { '=' }, 2);
                form[Unescape(parts[0])] = parts.Length > 1 ? Unescape(parts[1]) : string.Empty;
            }
            return form;
        }

        private static string Unescape(string value)
        {
            return Uri.UnescapeDataString(value.Replace('+', ' '));
        }

        private static ServiceError NotFound(string message)
        {
            return new ServiceError(404, "NotFound", message);
        }

        /// <summary>
        /// An error answer: the status and one {errorCode, message} item of the JSON array body.
        /// </summary>
        private class ServiceError : Exception
        {
            public ServiceError(int status, string code, string message, int? candidateId = null)
                : base(message)
            {
                Status = status;
                Body = new JObject { ["errorCode"] = code, ["message"] = message };
                if (candidateId.HasValue)
                {
                    Body["candidateId"] = candidateId.Value;
                }
            }

            public int Status { get; private set; }
            public JObject Body { get; private set; }
        }
    }
}
