using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using PeltaLio.XaiConnect.Common.Class;
using Xunit;

// The test classes start local servers and child processes; under Mono they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PeltaLio.XaiConnect.Tests
{
    /// <summary>
    /// The start-up licence check (MainWindow's RegistryLicenseProvider) with no key in the registry.
    /// </summary>
    public class LicenseTests
    {
        [Guid("F61D0EDE-5CF0-46E0-8172-C5787B7C6BAB")]
        private class Licensed { }

        [Fact]
        public void RuntimeWithoutKeyIsRefused()
        {
            var provider = new RegistryLicenseProvider();
            var context = new LicenseContext();
            Assert.Equal(LicenseUsageMode.Runtime, context.UsageMode);
            Assert.Throws<LicenseException>(() => provider.GetLicense(context, typeof(Licensed), null, true));
            Assert.Null(provider.GetLicense(context, typeof(Licensed), null, false));
        }
    }
}
