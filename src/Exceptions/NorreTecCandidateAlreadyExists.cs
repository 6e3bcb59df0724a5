/*
 * Exception for a candidate that already exists; it keeps the response so that the existing id can
 * be read from it later.
 */
using System;
using System.Text.RegularExpressions;
using RestSharp;

namespace EvlaLio.Exceptions
{
    internal class NorreTecCandidateAlreadyExists : Exception
    {
        private Regex _candidateIdExtractor = new Regex(@"candidateId.*?(\d+)", RegexOptions.Compiled);
        private IRestResponse _response;
        private int candidateId;

        public int? CandidateId
        {
            get
            {
                // Takes the first digits after "candidateId" in the body, so "candidateId":42
                // gives 42; no match yields 0, never null.
                int.TryParse(_candidateIdExtractor.Match(_response.Content).Groups[1].Value, out candidateId);
                return candidateId;
            }
        }

        public NorreTecCandidateAlreadyExists(IRestResponse response)  : base(Strings.CandidateAlreadyExists)
        {
            _response = response;
        }
    }
}
