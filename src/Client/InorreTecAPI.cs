/*
 * Extends the recruitment data provider with the calls that push a candidate into the service:
 * creating the candidate, uploading files and resumes, and applying to a recruitment, plus login
 * and a lookup of a candidate's recruitments.
 */
using System.Collections.Generic;
using System.Threading;
using EvlaLio.Model;

namespace EvlaLio.Client
{
    interface InorreTecAPI : IRecruitmentDataProvider
    {
        SynchronizationContext SyncContext { get; set; }
        void AddApplication(int companyId, Candidate candidate, int recruitmentId);
        void AddCandidate(int companyId, Candidate candidate);
        void ObtainAccessToken(string username, string password, bool remember);
        void AddCandidateFiles(int companyId, Candidate candidate);
        void AddResumes(int companyId, Candidate candidate);
        event System.EventHandler<RestCallEventArgs> BeforeRestCall;
        IEnumerable<CandidateRecruitment> GetCandidateRecruitments(int companyId, int candidateId);
    }
}
