/*
 * Contract for loading companies and paged, prefix-filtered recruitments through callbacks, and
 * for checking whether login is needed first.
 */
using System;
using System.Collections.Generic;
using EvlaLio.Model;

namespace EvlaLio.Client
{
    interface IRecruitmentDataProvider
    {
        void GetCompaniesAsync(Action<IList<Company>> callback);
        void GetRecruitmentsAsync(int companyId, int offset, int limit, string prefix, Action<RecruitmentCollection> callback);
        bool RequiresLogin();
    }
}
