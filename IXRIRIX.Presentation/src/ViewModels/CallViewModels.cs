using System;
using IXRIRIX.Common;
using IXRIRIX.Common.Extensions;
using IXRIRIX.Common.Graphics;
using IXRIRIX.Common.Presentation;
using UC.Domain.Models;

namespace IXRIRIX.Presentation.ViewModels
{
    /// <summary>
    /// A call of the history as the lists show it: the other party, when, grouped by day.
    /// </summary>
    public class CallHistoryViewModel : ViewModel
    {
        private RawImage _thumbnail;

        public CallHistoryViewModel(CallHistoryItemModel model)
        {
            Model = model;
        }

        public CallHistoryItemModel Model { get; }

        public string Id => Model.Id;

        /// <summary>
        /// The caller of an incoming or missed call, the called party of an outgoing one.
        /// </summary>
        public ContactModel OtherParty => Model.Direction == CallDirection.Outgoing ? Model.CalledContact : Model.CallerContact;

        public string DisplayName
        {
            get
            {
                var c = OtherParty;
                return c == null ? string.Empty : string.IsNullOrEmpty(c.DisplayName) ? c.DisplayTel : c.DisplayName;
            }
        }

        public DateTime StartTimeLocal => Model.StartTimeUtc.ToLocalTime();

        public string TranslatedDateTimeFormatted => StartTimeLocal.Date == DateTime.Today
            ? StartTimeLocal.ToShortTimeString()
            : StartTimeLocal.ToString("g");

        /// <summary>
        /// "Today", "Yesterday" or the day.
        /// </summary>
        public string TranslatedGroupName
        {
            get
            {
                var day = StartTimeLocal.Date;
                if (day == DateTime.Today)
                    return "Today".Translate();
                if (day == DateTime.Today.AddDays(-1))
                    return "Yesterday".Translate();
                return day.ToLongDateString();
            }
        }

        /// <summary>
        /// Sorts the newest day first.
        /// </summary>
        public string GroupNameForSorting => (DateTime.MaxValue - StartTimeLocal.Date).Days.ToString("D7");

        /// <summary>
        /// The other party's picture drawn to the list's thumbnail profile.
        /// </summary>
        public RawImage Thumbnail
        {
            get => _thumbnail;
            set => SetField(ref _thumbnail, value);
        }
    }

    /// <summary>
    /// A colleague of the presence list: name and department, hook state on the picture, grouped
    /// by department.
    /// </summary>
    public class PeerHubModelViewModel : ViewModel
    {
        private RawImage _thumbnailWithHookStateUnselected;

        public PeerHubModelViewModel(PeerHubPeerModel model)
        {
            Model = model;
        }

        public PeerHubPeerModel Model { get; }

        public string Id => Model.Id;

        public string Tel => Model.Contact?.DialString;

        public string Line1 => string.IsNullOrEmpty(Model.Contact?.DisplayName) ? Model.Contact?.DisplayTel : Model.Contact.DisplayName;

        public string Line2 => Model.Contact?.DisplayTel;

        public string TranslatedGroupName => string.IsNullOrEmpty(Model.Contact?.Department) ? "Other".Translate() : Model.Contact.Department;

        public string GroupNameForSorting => Model.Contact?.Department ?? string.Empty;

        /// <summary>
        /// The picture with the hook-state badge, drawn to the list's profile.
        /// </summary>
        public RawImage ThumbnailWithHookStateUnselected
        {
            get => _thumbnailWithHookStateUnselected;
            set => SetField(ref _thumbnailWithHookStateUnselected, value);
        }
    }
}
