/*
 * Exercises NorreTecApi against the service shared by the "service" collection, whose seeded data
 * supplies the expected ids, counts and names. Each test builds its own api on a fresh token
 * store, and SignedIn signs it in when the call needs it. Asynchronous calls go through Call,
 * which installs a RecordingContext as the api's SyncContext. The completion callback then runs
 * inline, and any exception it throws is kept for the assertion rather than lost on another
 * thread. Candidates from NewCandidate get a unique mail, and results are checked against the
 * service's own lists through the fixture.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using EvlaLio.Client;
using EvlaLio.Exceptions;
using EvlaLio.Model;
using NetOffice.OutlookApi.Enums;
using RestSharp;
using Xunit;

namespace EvlaLio.Tests
{
    [Collection("service")]
    public class NorreTecApiTests
    {
        private readonly ServiceFixture _fixture;

        public NorreTecApiTests(ServiceFixture fixture)
        {
            _fixture = fixture;
        }

        /// <summary>
        /// Runs posted callbacks inline and keeps what they throw, as a message loop would see it.
        /// </summary>
        private class RecordingContext : SynchronizationContext
        {
            /// <summary>
            /// Set after the first posted callback finishes, whether it threw or not; Call waits on
            /// it.
            /// </summary>
            public readonly ManualResetEventSlim Done = new ManualResetEventSlim();
            public Exception Error;

            public override void Post(SendOrPostCallback d, object state)
            {
                try
                {
                    // Runs on whichever thread posts, not on a UI thread, so the callback and any
                    // exception from it can be observed here.
                    d(state);
                }
                catch (Exception e)
                {
                    Error = e;
                }
                finally
                {
                    Done.Set();
                }
            }
        }

        private static NorreTecApi NewApi()
        {
            // A new folder per api keeps the tokens of separate tests apart, so RequiresLogin
            // starts true on it.
            var folder = Path.Combine(Path.GetTempPath(), "evlalio-" + Guid.NewGuid().ToString("N"));
            var storage = new NetOffice.OutlookApi.Application(folder).Session
                .GetDefaultFolder(OlDefaultFolders.olFolderNotes)
                .GetStorage("NorreTecAuth", OlStorageIdentifierType.olIdentifyBySubject);
            return new NorreTecApi("YOUR_API_LOGIN", "YOUR_API_PASSWORD", new StorageItemTokenStore(storage));
        }

        private static NorreTecApi SignedIn()
        {
            var api = NewApi();
            api.ObtainAccessToken("rekruter", "haslo123", false);
            return api;
        }

        private static T Call<T>(NorreTecApi api, Action<Action<T>> call, out Exception error)
        {
            var context = new RecordingContext();
            api.SyncContext = context;
            var result = default(T);
            // The callback only stores the result; Done tells when it has run, because the api
            // posts it through the context.
            call(r => result = r);
            // Ten seconds bounds a call whose callback is never posted, failing the test with "no
            // callback" instead of hanging.
            Assert.True(context.Done.Wait(TimeSpan.FromSeconds(10)), "no callback");
            error = context.Error;
            return result;
        }

        private static RecruitmentCollection Recruitments(NorreTecApi api, int companyId, int offset, string prefix)
        {
            Exception error;
            // Pages are 100 rows long, so offset 0 gives rows 1 to 100 and offset 100 gives the
            // rest.
            var page = Call<RecruitmentCollection>(api, done => api.GetRecruitmentsAsync(companyId, offset, 100, prefix, done), out error);
            Assert.Null(error);
            return page;
        }

        private static Candidate NewCandidate(NorreTecApi api, params string[] files)
        {
            var candidate = new Candidate("anna." + Guid.NewGuid().ToString("N") + "@example.com", "Anna Nowak",
                                          files.ToDictionary(f => f, f => new byte[f.Length]));
            api.AddCandidate(1, candidate);
            return candidate;
        }

        [Fact]
        public void SignIn_RightPassword_EndsRequiresLogin()
        {
            var api = NewApi();
            Assert.True(api.RequiresLogin());

            api.ObtainAccessToken("rekruter", "haslo123", false);

            Assert.False(api.RequiresLogin());
        }

        [Fact]
        public void SignIn_WrongPassword_ThrowsBadLoginOrPassword()
        {
            var api = NewApi();

            var e = Assert.Throws<NorreTecApiException>(() => api.ObtainAccessToken("rekruter", "zle-haslo", false));

            Assert.Equal(Strings.BadLoginOrPassword, e.Message);
            Assert.True(api.RequiresLogin());
        }

        [Fact]
        public void GetCompanies_ListsTheUsersCompanies()
        {
            var api = SignedIn();
            Exception error;

            var companies = Call<IList<Company>>(api, api.GetCompaniesAsync, out error);

            Assert.Null(error);
            Assert.Equal("Acme Polska|Nordic Tech|Zakazana Sp. z o.o.", string.Join("|", companies.Select(c => c.Name)));
        }

        [Fact]
        public void GetRecruitments_PagesByOffset()
        {
            var page = Recruitments(SignedIn(), 2, 100, "");

            // Company 2 has 101 recruitments; with offset 100 and page size 100, only the last
            // one, id 301, remains, while TotalRowsCount still counts all 101.
            Assert.Equal(101, page.TotalRowsCount);
            Assert.Equal(301, Assert.Single(page.Recruitments).Id);
        }

        [Fact]
        public void GetRecruitments_FiltersByPrefix()
        {
            var page = Recruitments(SignedIn(), 2, 0, "Tester");

            Assert.Equal(14, page.TotalRowsCount);
            Assert.Equal(14, page.Recruitments.Count);
            Assert.All(page.Recruitments, r => Assert.StartsWith("Tester", r.Name));
        }

        [Fact]
        public void GetRecruitments_ForbiddenCompany_ThrowsUnauthorizedWithItsId()
        {
            var api = SignedIn();
            Exception error;

            Call<RecruitmentCollection>(api, done => api.GetRecruitmentsAsync(3, 0, 100, "", done), out error);

            // Company 3 is refused by the service, and the exception carries its id so the caller
            // can tell which company was refused.
            Assert.Equal(3, Assert.IsType<NorreTecApiUnauthorizedException>(error).CompanyId);
        }

        [Fact]
        public void Error_BodyThatIsNoErrorArray_KeepsTheMessageOfAnEmptyOne()
        {
            // The message built for an empty error array is the reference: an empty body, a JSON
            // object and an HTML page must each give the same message.
            var empty = new NorreTecApiException(new RestResponse { Content = "[]" }).Message;

            foreach (var body in new[] { "", "{\"message\":\"Brak\"}", "<html><body>Bad Gateway</body></html>" })
            {
                Assert.Equal(empty, new NorreTecApiException(new RestResponse { Content = body }).Message);
            }
        }

        [Fact]
        public void AddCandidate_NewMail_SetsIdOfStoredCandidate()
        {
            var candidate = NewCandidate(SignedIn());

            var stored = _fixture.Service.Candidates.Single(c => c.Id == candidate.Id);
            // The single full name is stored split into first and last name, under company 1.
            Assert.Equal(new object[] { 1, "Anna", "Nowak", candidate.Mail },
                         new object[] { stored.CompanyId, stored.FirstName, stored.LastName, stored.Mail });
        }

        [Fact]
        public void AddCandidate_ExistingMail_ThrowsWithExistingId()
        {
            var candidate = new Candidate("Marek.Kowalski@example.com", "Marek Kowalski");

            var e = Assert.Throws<NorreTecCandidateAlreadyExists>(() => SignedIn().AddCandidate(1, candidate));

            // The seeded candidate with that mail has id 12, and the exception reports it instead
            // of creating a duplicate.
            Assert.Equal(12, e.CandidateId);
        }

        [Fact]
        public void AddResumesAndFiles_StoresNamesSizesAndKinds()
        {
            var api = SignedIn();
            var candidate = NewCandidate(api, "CV_Anna_Nowak.pdf", "list motywacyjny.docx", "zdjęcie.jpg");

            api.AddResumes(1, candidate);
            api.AddCandidateFiles(1, candidate);

            var files = _fixture.Service.Candidates.Single(c => c.Id == candidate.Id).Files
                .Select(f => f.Kind + ":" + f.Name + ":" + f.Size);
            // Here the .pdf is stored as Resume by AddResumes and the other two as CustomFile by
            // AddCandidateFiles; sizes are the name lengths 17, 21 and 11.
            Assert.Equal(new[] { "Resume:CV_Anna_Nowak.pdf:17", "CustomFile:list motywacyjny.docx:21", "CustomFile:zdjęcie.jpg:11" }, files);
        }

        [Fact]
        public void AddCandidateFiles_SixthFile_ThrowsMaxFilesCountLimitExhausted()
        {
            var api = SignedIn();
            var candidate = NewCandidate(api, "a1.txt", "a2.txt", "a3.txt", "a4.txt", "a5.txt", "a6.txt");

            Assert.Throws<NorretecMaxFilesCountLimitExhaustedException>(() => api.AddCandidateFiles(1, candidate));

            // The service accepts five files per candidate and refuses the sixth, and the first
            // five stay stored, so the limit fails partway rather than before any upload.
            Assert.Equal(5, _fixture.Service.Candidates.Single(c => c.Id == candidate.Id).Files.Count);
        }

        [Fact]
        public void AddApplication_NewThenAgain_StoresOnceThenThrowsApplicationExists()
        {
            var api = SignedIn();
            var candidate = NewCandidate(api);
            var requested = false;
            candidate.RecruitmentRequest += (s, e) => requested = true;

            api.AddApplication(1, candidate, 102);

            // AddApplication raises the candidate's RecruitmentRequest event.
            Assert.True(requested);
            Assert.Single(_fixture.Service.Applications, a => a.CandidateId == candidate.Id && a.RecruitmentId == 102);
            // A second application of the same candidate to recruitment 102 is refused, and the
            // service still holds just one.
            Assert.Throws<NorretecApplicationExistsException>(() => api.AddApplication(1, candidate, 102));
        }

        [Fact]
        public void GetCandidateRecruitments_ListsTheCandidatesApplications()
        {
            var recruitments = SignedIn().GetCandidateRecruitments(1, 12).ToList();

            // Seeded candidate 12 has applied to recruitment 101, and CandidateApplicationId must
            // be a positive id.
            Assert.Contains(recruitments, r => r.RecruitmentId == 101 && r.CandidateId == 12 && r.CandidateApplicationId > 0);
        }
    }
}
