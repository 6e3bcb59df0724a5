/*
 * Decides whether a file name denotes a resume by case-insensitive substring matching against
 * fixed keywords or against the candidate's last name.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace EvlaLio.Model
{
    internal class ResumeResolver
    {
        private Candidate candidate;

        public ResumeResolver(Candidate candidate)
        {
            this.candidate = candidate;
        }

        private static List<string> keywords = new List<string>() { "yciorys", "cv", "resume", "curricu" };

        /// <summary>
        /// Example: "Scan_CV.pdf" matches "cv", and with LastName "Nowak", "nowak.docx" also
        /// matches; the last-name check is skipped while LastName is null or empty.
        /// </summary>
        internal bool TreatAsResume(string word)
        {
            return keywords.Any(x => word.IndexOf(x, StringComparison.OrdinalIgnoreCase) >= 0) ||
                    !string.IsNullOrEmpty(candidate.LastName) && word.IndexOf(candidate.LastName, StringComparison.OrdinalIgnoreCase) >= 0;
        }
    }
}
