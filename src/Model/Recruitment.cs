/*
 * Recruitment entry deserialized from the API, mapping its JSON fields, including visibility flags
 * and candidate counts, onto properties.
 */
using RestSharp.Deserializers;

namespace EvlaLio.Model
{
    internal class Recruitment
    {
        [DeserializeAs(Name = "id")]
        public int Id { get; set; }

        [DeserializeAs(Name = "isHiddenRecruitment")]
        public bool IsHidden { get; set; }

        [DeserializeAs(Name = "recruitmentName")]
        public string Name { get; set; }

        [DeserializeAs(Name = "externalNumber")]
        public string ExternalNumber { get; set; }
        
        [DeserializeAs(Name = "city")]
        public string City { get; set; }

        [DeserializeAs(Name = "candidatesCount")]
        public int CandidatesCount { get; set; }

        [DeserializeAs(Name = "candidatesNotReadCount")]
        public int CandidatesNotReadCount { get; set; }

        [DeserializeAs(Name = "isCurrentUserRecruitment")]
        public bool IsCurrentUserRecruitment { get; set; }

        /// <summary>
        /// Returns Name, so anything that renders the object as text shows the recruitment name.
        /// </summary>
        public override string ToString()
        {
            return Name;
        }
    }
}
