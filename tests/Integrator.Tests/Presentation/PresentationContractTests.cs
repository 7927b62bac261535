using System;
using IXRIRIX.Common.Presentation;
using Xunit;

namespace Integrator.Tests.Presentation
{
    public class PresentationContractTests
    {
        private class Unwritable
        {
            public string Boom => throw new InvalidOperationException();
        }

        [Fact]
        public void StateObjectEqualityDecidesWhichOpenViewIsReused()
        {
            // With ids, the id names the record shown: same id, same window (its state is replaced).
            Assert.Equal(StateObject.New("rec-1").Add("#ContactModel", new object()), StateObject.New("rec-1").Add("#ContactModel", new object()));
            Assert.NotEqual(StateObject.New("rec-1"), StateObject.New("rec-2"));
            Assert.NotEqual(StateObject.New(), StateObject.New("rec-1"));

            // Without ids, the values decide (the CRM contact view's state).
            StateObject Crm(string recordId) => StateObject.New().Add("#CrmAddinId", "a1").Add("#CrmAddinRecordId", recordId);
            Assert.Equal(Crm("7"), Crm("7"));
            Assert.Equal(Crm("7").GetHashCode(), Crm("7").GetHashCode());
            Assert.NotEqual(Crm("7"), Crm("8"));

            // Save names a view's state in the "Views" preference; live values must not break it.
            var saved = StateObject.New("rec-1").Add("#Live", new Unwritable()).Add("IsFromProductCodeScreen", true).Save();
            Assert.Contains("rec-1", saved);
            Assert.Contains("IsFromProductCodeScreen", saved);
        }
    }
}
