/*
 * Drives the recruitment picker of the single-mail sender through a UiSession, so every change
 * runs on the UI thread and each result is polled with WaitFor until the asynchronous loads
 * settle. The first test walks through company selection, a forbidden company, paging and prefix
 * filtering. It then checks that a closed sender stops reacting to unauthorized errors. The second
 * test presses Enter in the recruitment box before any company is chosen.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using EvlaLio.Client;
using EvlaLio.Exceptions;
using EvlaLio.Model;
using EvlaLio.Sender;
using EvlaLio.View;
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
                // The picker selects NoRecruitment once its companies are loaded, which marks the
                // starting point; the seeded companies are ids 1, 2 and 3.
                Assert.True(ui.WaitFor(() => picker.SelectedRecruitment is NoRecruitment));
                Assert.Equal(new[] { 1, 2, 3 }, picker.AvailibleCompanies.Select(c => c.Id));

                ui.Invoke(() => picker.SelectedCompany = picker.AvailibleCompanies.Single(c => c.Id == 3));
                // Acme, reselected, lists its 6 recruitments again before another company is chosen.
                Assert.True(ui.WaitFor(() => picker.AvailibleCompanies.Count == 2 && picker.SelectedCompany.Id == 1 && picker.AvailibleRecruitments.Count == 7));

                // Nordic Tech has 101 recruitments: the first page lists 100 and the pager.
                ui.Invoke(() => picker.SelectedCompany = picker.AvailibleCompanies.Single(c => c.Id == 2));
                // With 101 recruitments at 100 a page, the list holds the first entry, 100
                // recruitments and the pager: 102 items.
                Assert.True(ui.WaitFor(() => picker.AvailibleRecruitments.LastOrDefault() is RecruitmentPager));
                Assert.Equal(102, picker.AvailibleRecruitments.Count);

                ui.Invoke(() => picker.SelectedRecruitment = picker.AvailibleRecruitments.Last());
                // Choosing the pager loads the next page in its place, so the one remaining
                // recruitment, 301, becomes last and the count stays 1 + 100 + 1 = 102.
                Assert.True(ui.WaitFor(() => picker.AvailibleRecruitments.LastOrDefault() is Recruitment r && r.Id == 301));
                Assert.Equal(102, picker.AvailibleRecruitments.Count);

                ui.Invoke(() =>
                {
                    // Resetting first keeps the earlier pages from mixing with the filtered list.
                    picker.ResetRecruitments();
                    picker.LoadRecruitments("Tester");
                });
                Assert.True(ui.WaitFor(() => picker.AvailibleRecruitments.Count > 1));
                // The first entry is skipped; only the loaded recruitments must match the prefix.
                Assert.All(picker.AvailibleRecruitments.Skip(1), r => Assert.StartsWith("Tester", r.Name));

                // Once its view is closed, the sender no longer takes the unhandled exceptions:
                // a 401 for Acme raised for another form leaves this picker's companies alone.
                ThreadExceptionEventHandler otherForm = (s, e) => { };
                ui.Invoke(() =>
                {
                    view.Close();
                    // A handler is attached for this raise, as another form listening to
                    // ThreadException would be.
                    Application.ThreadException += otherForm;
                    Application.OnThreadException(new NorreTecApiUnauthorizedException(1));
                    Application.ThreadException -= otherForm;
                });
                // Company 1 would be removed if the closed sender still handled the unauthorized
                // error.
                Assert.Contains(picker.AvailibleCompanies, c => c.Id == 1);
            }
        }

        [Fact]
        public void EnterInRecruitmentBoxWithoutCompanyLoadsNothing()
        {
            using (var ui = new UiSession())
            {
                var picker = ui.Invoke(() =>
                {
                    var model = new RecruitmentControlViewModel(new NorreTecApi("YOUR_API_LOGIN", "YOUR_API_PASSWORD", FakeView<SingleMailViewModel>.SignedInStore()));
                    var control = new RecruitmentControlAsync();
                    control.Bind(model);
                    // OnKeyPress is protected, so reflection delivers the Enter key as if it were
                    // typed in the recruitment box.
                    typeof(ComboBox).GetMethod("OnKeyPress", BindingFlags.Instance | BindingFlags.NonPublic)
                        .Invoke(UiSession.Find<ComboBox>(control, "comboBoxRecruitment"), new object[] { new KeyPressEventArgs('\r') });
                    return model;
                });
                // With no company chosen, Enter must neither select a company nor load
                // recruitments.
                Assert.Null(picker.SelectedCompany);
                Assert.Empty(picker.AvailibleRecruitments);
            }
        }
    }
}
