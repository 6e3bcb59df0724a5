// Stand-in for the recruitment service's REST API and its sign-in, for local runs and tests:
// the state it keeps in memory.
using System.Collections.Generic;

namespace NorreTecService
{
    public enum FileKind
    {
        Resume,
        CustomFile
    }

    public class StoredFile
    {
        public string Name { get; set; }
        public int Size { get; set; }
        public FileKind Kind { get; set; }
    }

    public class Candidate
    {
        public Candidate()
        {
            Files = new List<StoredFile>();
        }

        public int CompanyId { get; set; }
        public int Id { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Mail { get; set; }
        public List<StoredFile> Files { get; private set; }
    }

    public class Application
    {
        public int Id { get; set; }
        public int RecruitmentId { get; set; }
        public int CandidateId { get; set; }
    }

    internal class Company
    {
        public int Id { get; set; }
        public string Name { get; set; }
        /// <summary>
        /// Users who see the company in Account/Companies.
        /// </summary>
        public List<string> Users { get; set; }
        /// <summary>
        /// Users who see the company but get 401 on it.
        /// </summary>
        public List<string> Forbidden { get; set; }
    }

    internal class Recruitment
    {
        public int Id { get; set; }
        public int CompanyId { get; set; }
        public string Name { get; set; }
        public string City { get; set; }
        /// <summary>
        /// The user in charge, for isCurrentUserRecruitment; may be null.
        /// </summary>
        public string Owner { get; set; }
    }
}
