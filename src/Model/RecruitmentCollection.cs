/*
 * One page of recruitments with the total row count; Recruitments has no DeserializeAs name and
 * relies on RestSharp's default name matching.
 */
using RestSharp.Deserializers;
using System.Collections.Generic;

namespace EvlaLio.Model
{
    internal class RecruitmentCollection
    {
        public List<Recruitment> Recruitments { get; set; }

        [DeserializeAs(Name = "totalRowsCount")]
        public int TotalRowsCount { get; set; }
    }
}
