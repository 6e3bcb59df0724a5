/*
 * Exposes the recruitment control view model that a view model holds.
 */
namespace EvlaLio.ViewModel
{
	internal interface IRecruitmentAwareViewModel
	{
		RecruitmentControlViewModel RecruitmentViewModel { get; }
	}
}
