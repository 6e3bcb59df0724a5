namespace EvlaLio.Model
{
    /// <summary>
    /// The last entry in the picker while more recruitments are on the server; choosing it loads
    /// the next page.
    /// </summary>
    internal class RecruitmentPager : Recruitment
    {
        public RecruitmentPager()
        {
            Name = "Więcej...";
        }
    }
}
