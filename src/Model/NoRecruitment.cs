namespace EvlaLio.Model
{
    /// <summary>
    /// The "no recruitment" entry listed first in the picker: the candidate is only added to the
    /// system.
    /// </summary>
    internal class NoRecruitment : Recruitment
    {
        public NoRecruitment()
        {
            Name = Strings.NoRescruitmentSelected;
        }
    }
}
