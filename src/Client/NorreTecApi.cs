/*
 * Wraps a REST hiring service: it reads companies and recruitments, creates candidates, uploads
 * their attachments and resumes, files applications, and obtains an OAuth password-grant token.
 * Most calls share one RestClient whose authenticator reads the token store, while
 * ObtainAccessToken uses its own client with Basic client credentials. Async reads complete on
 * RestSharp's callback and are posted back to SyncContext; candidate calls run synchronously,
 * first raise BeforeRestCall with a progress message, and turn failures into typed exceptions
 * through HandleError. AddCandidate must run before the file, resume and application calls, since
 * it sets the candidate Id they put in their URLs.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using EvlaLio.Exceptions;
using EvlaLio.Model;
using RestSharp;

namespace EvlaLio.Client
{
    internal class NorreTecApi : InorreTecAPI
    {
        /// <summary>
        /// Default service root; when the EVLALIO_API_URL environment variable is set, the
        /// constructor uses it instead.
        /// </summary>
        private const string BaseUrl = "https://api.hiring-platform.example/v1.1/";
        private readonly IRestClient _client;
        private readonly string _clientAuth;
        private readonly ITokenStore _store;
        /// <summary>
        /// Captures the first errorCode string value in an error body; the lazy group stops at the
        /// next quote, so errorCode":"ApplicationExists" yields ApplicationExists.
        /// </summary>
        private readonly Regex errorCodeExtractor = new Regex("errorCode\":\"(.*?)\"", RegexOptions.Compiled);

        public SynchronizationContext SyncContext { get; set; }
        public event EventHandler<RestCallEventArgs> BeforeRestCall;

        public NorreTecApi(string clientId, string clientSecret, ITokenStore store)
        {
            _store = store;
            // Basic credential for the token endpoint: base64 of clientId:clientSecret in the
            // system default encoding.
            _clientAuth = Convert.ToBase64String(Encoding.Default.GetBytes(clientId + ":" + clientSecret));
            _client = new RestClient(Environment.GetEnvironmentVariable("EVLALIO_API_URL") ?? BaseUrl);
            _client.Authenticator = new NorreTecOAuth2Authenticator(store);
            // Captured once here, so the object must be built on a thread that has a context, such
            // as a UI thread, or SyncContext must be set afterwards; every HandleResponse posts
            // through it.
            SyncContext = SynchronizationContext.Current;
        }

        public void GetCompaniesAsync(Action<IList<Company>> callback)
        {
            var restRequest = new RestRequest("Account/Companies");
            ExecuteAsync<List<Company>>(restRequest, callback);
        }

        public void GetRecruitmentsAsync(int companyId, int offset, int limit, string prefix, Action<RecruitmentCollection> callback)
        {
            // All four values go out as query string parameters, so the query keeps the form
            // companyId=..&Offset=..&Limit=..&Prefix=.. even when prefix is empty.
            var request = new RestRequest("Recruitments");
            request.AddParameter("companyId", companyId, ParameterType.QueryString);
            request.AddParameter("Offset", offset, ParameterType.QueryString);
            request.AddParameter("Limit", limit, ParameterType.QueryString);
            request.AddParameter("Prefix", prefix, ParameterType.QueryString);
            ExecuteAsync(request, callback);
        }

        /// <summary>
        /// Runs synchronously; the reply body is the new candidate's id as text, parsed into
        /// candidate.Id for the later upload and application calls, and a non-integer body makes
        /// int.Parse throw.
        /// </summary>
        public void AddCandidate(int companyId, Candidate candidate)
        {
            Notify(string.Format(Strings.NotifyAddingCandidateToSystem, candidate));
            var request = new RestRequest("Candidates");
            request.Method = Method.POST;
            request.AddParameter("companyId", companyId, ParameterType.QueryString);
            request.AddJsonBody(new { candidate.FirstName,candidate.LastName,candidate.Mail, });
            Execute(request, x => { candidate.Id = int.Parse(x); });
        }

        public void AddCandidateFiles(int companyId, Candidate candidate)
        {
            // Feeds 1-based positions to the progress text: with three attachments the messages
            // get 1, 2 and 3 against a total of 3.
            int i = 0;
            foreach (var attachment in candidate.Attachments)
            {
                Notify(string.Format(Strings.ProgressStatusAddingAttachment, ++i, candidate.Attachments.Count, candidate));
                var request = new RestRequest("Candidates/{id}/CustomFIles");
                request.AddParameter("companyId", companyId, ParameterType.QueryString);
                request.AddParameter("id", candidate.Id, ParameterType.UrlSegment);
                request.Method = Method.POST;
                request.AddFile(attachment.FileName, attachment.Data, attachment.FileName);
                // The reply body is ignored, but a non-OK status still reaches HandleError, which
                // throws and stops the loop, leaving later attachments unsent.
                Execute(request, x => { });
            }
        }

        private void Notify(string message)
        {
            if (BeforeRestCall != null)
            {
                BeforeRestCall(this, new RestCallEventArgs {Message = message});
            }
        }

        public void AddResumes(int companyId, Candidate candidate)
        {
            int i = 0;
            foreach (var resume in candidate.Resumes)
            {
                Notify(string.Format(Strings.ProgressStatusAddingResume,
                                     ++i, candidate.Resumes.Count, candidate));
                var request = new RestRequest("Candidates/{id}/CvFiles/{languageCode}");
                request.AddParameter("companyId", companyId, ParameterType.QueryString);
                request.AddParameter("id", candidate.Id, ParameterType.UrlSegment);
                // Every resume is filed under the fixed language code pl.
                request.AddParameter("languageCode", "pl", ParameterType.UrlSegment);
                request.Method = Method.POST;
                request.AddFile(resume.FileName, resume.Data, resume.FileName);
                Execute(request, x => { });
            }
        }

        public void AddApplication(int companyId, Candidate candidate, int recruitmentId)
        {
            Notify(string.Format(Strings.NotifyAddingCandidateToRecruitment, candidate));
            var request = new RestRequest("Recruitments/{id}/CandidateApplications");
            request.Method = Method.POST;
            request.AddParameter("companyId", companyId, ParameterType.QueryString);
            request.AddParameter("id", recruitmentId, ParameterType.UrlSegment);            
            // The body holds only the candidate Id, so AddCandidate must already have set it; the
            // reply is the application id, parsed and handed to TakePartInRecruitment.
            request.AddJsonBody(new {candidate.Id});
            request.AddHeader("Content-Type", "text/plain");
            Execute(request, x => { candidate.TakePartInRecruitment(int.Parse(x)); });
        }

        public void ObtainAccessToken(string userName, string password, bool remember)
        {
            // A separate client without the token authenticator, aimed at the authorization host
            // or EVLALIO_AUTH_URL, since no token exists yet.
            var client = new RestClient(Environment.GetEnvironmentVariable("EVLALIO_AUTH_URL") ?? "https://authorization-api.hiring-platform.example");
            var request = new RestRequest("oAuth/Token");
            request.Method = Method.POST;
            request.AddParameter("Authorization", "Basic " + _clientAuth, ParameterType.HttpHeader);
            request.AddParameter("Content-Type", "application/x-www-form-urlencoded", ParameterType.HttpHeader);
            request.AddParameter("Accept", "application/json", ParameterType.HttpHeader);
            request.AddParameter("application/x-www-form-urlencoded", GetAuthBody(userName, password), ParameterType.RequestBody);
            var response = client.Execute<Authentication>(request);
            
            // A 400 is reported as wrong credentials and is checked before transport errors.
            if (response.StatusCode == HttpStatusCode.BadRequest)
            {
                throw new NorreTecApiException(Strings.BadLoginOrPassword);
            }

            if (response.ErrorException != null)
            {
                throw response.ErrorException;
            }
            
            _store.AccessToken = response.Data.AccessToken;
            // ExpiresIn arrives in seconds and becomes an absolute local time, so 3600 received at
            // 10:00 gives 11:00; only the access token and expiry are written, and the store is
            // saved only when remember is true.
            _store.ExpiresIn = DateTime.Now.AddSeconds(response.Data.ExpiresIn);

            if (remember)
            {
                _store.Save();
            }
        }

        private void Execute(IRestRequest request, Action<string> whenDone)
        {
            var response = _client.Execute(request);
            HandleResponse(response, whenDone);
        }

        /// <summary>
        /// RestSharp runs the callback off the caller's thread; HandleResponse&lt;T&gt; then posts
        /// the result or the error to SyncContext.
        /// </summary>
        private void ExecuteAsync<T>(IRestRequest request, Action<T> callback) where T : new()
        {
            _client.ExecuteAsync<T>(request, (response) => HandleResponse(response, callback));
        }

        private void HandleResponse<T>(IRestResponse<T> response, Action<T> callback)
        {
            // Only ErrorException is checked here, not the HTTP status, so a non-OK reply still
            // reaches the callback with whatever Data was parsed.
            if (response.ErrorException == null)
            {                
                SyncContext.Post(state => callback((T) state), response.Data);
            }
            else
            {
                // HandleError then runs on the context's thread and throws there, so the failure
                // surfaces on that thread rather than to the code that started the request.
                SyncContext.Post(HandleError, response);
            }
        }

        private void HandleError(object state)
        {
            var response = state as IRestResponse;

            if (response == null)
            {
                return;
            }

            Exception exc = null;
            var match = errorCodeExtractor.Match(response.Content);

            // Checks run in order and the first hit wins: a 400 whose body has errorCode
            // ApplicationExists becomes NorretecApplicationExistsException, not
            // NorreTecCandidateAlreadyExists; with no match the group value is empty and control
            // falls through to the status checks.
            if (match.Groups[1].Value == "ApplicationExists")
            {
                exc = new NorretecApplicationExistsException();
            } else
            if (match.Groups[1].Value == "MaxFilesCountLimitExhausted")
            {
                exc = new NorretecMaxFilesCountLimitExhaustedException();
            }
            else 
            if (response.ErrorMessage == "ExpiredToken")
            {
                exc = new NorreTecApiTokenExpiredException();
            } else
            if (response.StatusCode == HttpStatusCode.BadRequest)
            {
                exc = new NorreTecCandidateAlreadyExists(response);
            }
            else
            if (response.StatusCode == HttpStatusCode.Unauthorized)
            {
                // Carries the companyId query value read back from the request's parameters.
                exc = new NorreTecApiUnauthorizedException(
                    response.Request.Parameters.Find(x => x.Name == "companyId").Value);
            } else
            {
                exc = new NorreTecApiException(response);                
            }            

            throw exc;
        }

        /// <summary>
        /// Used by the synchronous Execute: success needs both no error and a 200, and HandleError
        /// runs on the calling thread, so its exception reaches the caller directly.
        /// </summary>
        private void HandleResponse(IRestResponse response, Action<string> callback)
        {
            if (response.ErrorException == null && response.StatusCode == HttpStatusCode.OK)
            {
                callback(response.Content);                
            }
            else
            {
                HandleError(response);
            }
        }

        /// <summary>
        /// Null credentials become empty, and escaping keeps &amp; or = inside a password from
        /// splitting form fields, so a&amp;b is sent as a%26b.
        /// </summary>
        private static byte[] GetAuthBody(string username, string password)
        {
            return Encoding.UTF8.GetBytes(
                string.Format("grant_type=password&username={0}&password={1}",
                              Uri.EscapeDataString(username ?? string.Empty),
                              Uri.EscapeDataString(password ?? string.Empty)));
        }

        public bool RequiresLogin()
        {
            var request = new RestRequest("Account/Companies");
            // Short-circuits: an empty or expired token means login without a network call;
            // otherwise a live synchronous request decides, and any status other than 200 counts
            // as needing login.
            return string.IsNullOrEmpty(_store.AccessToken)
                   || _store.TokenExpired()
                   || _client.Execute(request).StatusCode != HttpStatusCode.OK;
        }

        public IEnumerable<CandidateRecruitment> GetCandidateRecruitments(int companyId, int candidateId)
        {
            var request = new RestRequest("Candidates/{id}/Recruitments");
            request.AddParameter("companyId", companyId, ParameterType.QueryString);
            request.AddParameter("id", candidateId, ParameterType.UrlSegment);
            request.Method = Method.GET;

            // No status or error check is made; the deserialized Data is returned as is, so
            // failures aren't turned into exceptions.
            return _client.Execute<List<CandidateRecruitment>>(request).Data;
        }
    }
    /// <summary>
    /// Carries the progress text that Notify sends before a candidate call.
    /// </summary>
    internal class RestCallEventArgs : EventArgs
    {
        public string Message { get; set; }
    }
}
