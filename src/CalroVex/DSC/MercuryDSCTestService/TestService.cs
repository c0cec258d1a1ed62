/*
 * Provides the DSC test service. Each TestService instance makes one plug-in delegate and one
 * notification service and hands them out through read-only properties. It also creates new DSC
 * tests and copies lists of tests.
 */
using System.Collections.Generic;
using System.Linq;
using CalroVex.MercuryCommonTestService;
using CalroVex.MercuryCommonTestService.Enums;
using CalroVex.PublicInterfaces.HostSupportInterfaces;
using CalroVex.Utils.MainApp;

namespace CalroVex.MercuryDSCTestService
{
    /// <summary>
    /// The test service of the DSC
    /// </summary>
    public class TestService : ITestService
    {
        private readonly ITriosPluginDelegate _triosPluginDelegate = new DscTriosPluginDelegate();
        private readonly INotificationService _notificationService = new NotificationService();

        public ITriosPluginDelegate TriosPluginDelegate
        {
            get { return _triosPluginDelegate; }
        }

        public INotificationService NotificationService
        {
            get { return _notificationService; }
        }

        public List<ITest> DeepCloneTests(List<ITest> tests)
        {
            // Builds a new list holding each test's Clone result in the same order, so how deep
            // the copy goes depends on each Clone; a null list throws.
            return tests.Select(test => (ITest)test.Clone()).ToList();
        }

        public ITest CreateTest(MercuryTestStatus status)
        {
            return new DscTest(status);
        }
    }
}
