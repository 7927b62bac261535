using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using IXRIRIX.Common.CrmAddin;
using IXRIRIX.Common.Presentation;
using IXRIRIX.Presentation.Fragments.Configuration;
using IXRIRIX.Presentation.ViewModels;
using IXRIRIX.Presentation.Windows.Views;
using IXRIRIX.Presentation.X.Views;
using IXRIRIX.Presentation.X.Views.New;
using UC.Domain.Models;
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

        [Fact]
        public void EachSpellingOfTheCreationMethodMeansOneWayOfReuse()
        {
            ViewBehaviourAttribute Of(Type t) => t.GetCustomAttribute<ViewBehaviourAttribute>();

            // Views navigated without a state must never be reused by state (the view service throws).
            Assert.Equal(ViewCreationMethod.AlwaysCreateNew, Of(typeof(LoginView)).ViewCreationMethod);
            Assert.Equal(ViewCreationMethod.AlwaysCreateNew, Of(typeof(LoginWindow)).ViewCreationMethod);
            Assert.Equal(ViewCreationMethod.AlwaysCreateNew, Of(typeof(ProductCodeFormView)).ViewCreationMethod);
            Assert.Equal(ViewCreationMethod.ReuseByType, Of(typeof(ConfigView)).ViewCreationMethod);
            Assert.Equal(ViewCreationMethod.ReuseByType, Of(typeof(FirstTimeWizardView)).ViewCreationMethod);
            Assert.Equal(ViewCreationMethod.ReuseByType, Of(typeof(TrayFormView)).ViewCreationMethod);
            Assert.Equal(ViewCreationMethod.ReuseByStateObject, Of(typeof(ContactFormView)).ViewCreationMethod);

            Assert.True(Of(typeof(ConfigView)).ShowOnNavigate);
            Assert.False(Of(typeof(ProductCodeView)).ShowOnNavigate);
            Assert.True(Of(typeof(PresenceFormView)).Restorable);
        }

        [Fact]
        public void ConfigViewHasOnePageClassPerFragmentType()
        {
            // The configuration view builds its map in its type initializer; two page classes of one
            // type (e.g. a wrongly aliased spelling) would make the view fail to load.
            var map = (Dictionary<ConfigFragmentType, Type>)typeof(ConfigView)
                .GetField("FragmentTypeToTypeMap", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);

            Assert.Equal(11, map.Count);
            Assert.Equal(typeof(ConfigView.AddNewIntegrationCfgFragment), map[ConfigFragmentType.AddCrmAddIn]);
            Assert.Equal(typeof(ConfigView.EditCrmFragment), map[ConfigFragmentType.EditCrmAddin]);
        }

        [Fact]
        public void RecordEditsReachTheRecordOnlyOnCommit()
        {
            var field = new CrmAddressBookFieldModel { DescriptorId = "phone", Name = "Phone", WellKnownName = FieldWellKnownName.Telephone, Value = "100" };
            var vm = new AddressBookRecordViewModel(new CrmAddressBookRecordModel { Fields = new[] { field } }, null);
            Assert.True(vm.IsNew);

            vm.Fields[0].EditValue = "200";
            Assert.Equal("200", vm.Fields[0].DisplayValue);
            Assert.Equal("100", field.Value);

            vm.Commit();
            Assert.Equal("200", field.Value);
        }

        [Fact]
        public void SilentChangesOfAnAddinAreNotReported()
        {
            var vm = new CrmAddinModelViewModel(new CrmAddinModel("a1", null, "HubSpot", true));
            var changed = new List<string>();
            ((INotifyPropertyChanged)vm).PropertyChanged += (s, e) => changed.Add(e.PropertyName);

            vm.SetSilent(v => v.Enabled = false);
            Assert.False(vm.Enabled);
            Assert.Empty(changed);

            vm.Name = "CRM";
            Assert.Equal(new[] { nameof(vm.Name) }, changed);
        }
    }
}
