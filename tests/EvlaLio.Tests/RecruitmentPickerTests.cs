using System.Collections.Generic;
using System.Linq;
using EvlaLio.Client;
using EvlaLio.Model;
using EvlaLio.Sender;
using EvlaLio.ViewModel;
using Xunit;

namespace EvlaLio.Tests
{
    [Collection("service")]
    public class RecruitmentPickerTests
    {
        [Fact]
        public void PickerDropsForbiddenCompanyPagesAndFiltersByPrefix()
        {
            using (var ui = new UiSession())
            {
                var view = new FakeView<SingleMailViewModel>();
                ui.Invoke(() =>
                {
                    var sender = new ConcreteApplicationSender(new NorreTecApi("YOUR_API_LOGIN", "YOUR_API_PASSWORD", FakeView<SingleMailViewModel>.SignedInStore()), view);
                    sender.CreateCandidate("ola@example.com", "Ola Nowa", new Dictionary<string, byte[]>());
                    sender.Run();
                });
                var picker = view.ViewModel.RecruitmentViewModel;
                Assert.True(ui.WaitFor(() => picker.SelectedRecruitment is NoRecruitment));
                Assert.Equal(new[] { 1, 2, 3 }, picker.AvailibleCompanies.Select(c => c.Id));

                ui.Invoke(() => picker.SelectedCompany = picker.AvailibleCompanies.Single(c => c.Id == 3));
                // Acme, reselected, lists its 6 recruitments again before another company is chosen.
                Assert.True(ui.WaitFor(() => picker.AvailibleCompanies.Count == 2 && picker.SelectedCompany.Id == 1 && picker.AvailibleRecruitments.Count == 7));

                ui.Invoke(() => picker.SelectedCompany = picker.AvailibleCompanies.Single(c => c.Id == 2));
                Assert.True(ui.WaitFor(() => picker.AvailibleRecruitments.LastOrDefault() is RecruitmentPager));
                Assert.Equal(102, picker.AvailibleRecruitments.Count);

                ui.Invoke(() => picker.SelectedRecruitment = picker.AvailibleRecruitments.Last());
                Assert.True(ui.WaitFor(() => picker.AvailibleRecruitments.Count == 151));
                Assert.DoesNotContain(picker.AvailibleRecruitments, r => r is RecruitmentPager);

                ui.Invoke(() =>
                {
                    picker.ResetRecruitments();
                    picker.LoadRecruitments("Tester");
                });
                Assert.True(ui.WaitFor(() => picker.AvailibleRecruitments.Count > 1));
                Assert.All(picker.AvailibleRecruitments.Skip(1), r => Assert.StartsWith("Tester", r.Name));
            }
        }
    }
}
