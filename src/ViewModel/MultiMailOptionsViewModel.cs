namespace EvlaLio.ViewModel
{
    /// <summary>
    /// What a batch send does with candidates the service already knows: each option sends their
    /// resumes as plain attachments instead of leaving them out.
    /// </summary>
    internal class MultiMailOptionsViewModel
    {
        /// <summary>
        /// No recruitment chosen, the candidate is already in the system.
        /// </summary>
        public bool SendAllAsAttachmentsWhileInSystem { get; set; }

        /// <summary>
        /// A recruitment chosen, the candidate is in the system but not in that recruitment.
        /// </summary>
        public bool SendAllAsAttachmentsWhileInSystemButNotInRecruitment { get; set; }

        /// <summary>
        /// A recruitment chosen, the candidate is already in it.
        /// </summary>
        public bool SendAllAsAttachmentsWhileInRecruitment { get; set; }

        /// <summary>
        /// The service refused the candidate's resumes.
        /// </summary>
        public bool SendAllAsAttachmentsWhileHaveResume { get; set; }
    }
}
