/*
 * Company entry as returned by the API, mapping companyId and companyName onto Id and Name.
 */
using RestSharp.Deserializers;

namespace EvlaLio.Model
{
    internal class Company
    {
        [DeserializeAs(Name = "companyId")]
        public int Id { get; set; }

        [DeserializeAs(Name = "companyName")]
        public string Name { get; set; }
    }
}
