/*
 * Bundles the services that three view models ask for. Each read of a provider property creates a
 * new Telleren image-profile provider.
 */
using System;
using UC.Domain.Managers;
using IXRIRIX.Presentation.Misc;
using IXRIRIX.Presentation.ViewModels;

namespace CrmAddins.Telleren
{
    internal class TellerenServices : AddressBookRecordViewModel.IServices, CrmAddinActionViewModel.IServices, AddressBookRecordTypeViewModel.IServices
    {
        public IThumbnailImageProfileProvider ThumbnailImageProfileProvider => new TellerenThumbnailImageProfileProvider();
        /// <summary>
        /// Reading ConfigManager or CrmAddinManager throws NotImplementedException, so any
        /// view-model path that touches either one fails with this bundle.
        /// </summary>
        public IConfigManager ConfigManager => throw new NotImplementedException();
        public IAddinActionImageProfileProvider AddinActionImageProfileProvider => new TellerenAddinActionImageProfileProvider();
        public IAddinImageProfileProvider AddinImageProfileProvider => new TellerenAddinImageProfileProvider();
        public ICrmAddinManager CrmAddinManager => throw new NotImplementedException();
    }
}
