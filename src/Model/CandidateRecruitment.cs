/*
 * Links a candidate to a recruitment through an application, mapping the three id fields of the
 * API response onto integer properties.
 */
using RestSharp.Deserializers;

namespace EvlaLio.Model
{
    internal class CandidateRecruitment
    {
        [DeserializeAs(Name = "candidateApplicationId")]
        public int CandidateApplicationId { get; set; }

        [DeserializeAs(Name = "recruitmentId")]
        public int RecruitmentId { get; set; }

        [DeserializeAs(Name = "candidateId")]
        public int CandidateId { get; set; }
    }
}
