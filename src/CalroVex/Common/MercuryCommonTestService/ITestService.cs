using System.Collections.Generic;
using CalroVex.MercuryCommonTestService.Enums;
using CalroVex.PublicInterfaces.HostSupportInterfaces;

namespace CalroVex.MercuryCommonTestService
{
    public interface ITestService
    {
        ITriosPluginDelegate TriosPluginDelegate { get; }
        INotificationService NotificationService { get; }

        /// <summary>
        /// A new list of deep copies of the tests
        /// </summary>
        List<ITest> DeepCloneTests(List<ITest> tests);

        /// <summary>
        /// A new test of the instrument's kind, in that status
        /// </summary>
        ITest CreateTest(MercuryTestStatus status);
    }
}
