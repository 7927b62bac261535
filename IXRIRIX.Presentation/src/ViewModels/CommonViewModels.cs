using System;
using System.Collections.Generic;
using System.Linq;
using IXRIRIX.Common.Extensions;
using IXRIRIX.Common.Graphics;
using IXRIRIX.Common.Localization;
using IXRIRIX.Common.Misc;
using IXRIRIX.Common.Presentation;

namespace IXRIRIX.Presentation.ViewModels
{
    /// <summary>
    /// One choice of a list (an enum value, a language ...) with its translated text.
    /// </summary>
    public class EnumViewModel
    {
        public EnumViewModel(object value, string description)
        {
            Value = value;
            Description = description;
        }

        public object Value { get; }

        public string StringValue => Value?.ToString();

        public string Description { get; }

        /// <summary>
        /// The cast goes through TranslatedString, so the text is translated whenever the property
        /// is read.
        /// </summary>
        public string TranslatedDescription => (TranslatedString)Description;
    }

    public class CountryViewModel
    {
        public CountryViewModel(string twoLetterCode, string name)
        {
            TwoLetterCode = twoLetterCode;
            Name = name;
        }

        public string TwoLetterCode { get; }

        public string Name { get; }

        public string TranslatedName => (TranslatedString)Name;
    }

    /// <summary>
    /// A choice of how long something stays, in seconds.
    /// </summary>
    public class TimeoutViewModel
    {
        public TimeoutViewModel(int timeoutSeconds)
        {
            TimeoutSeconds = timeoutSeconds;
        }

        public int TimeoutSeconds { get; }

        /// <summary>
        /// Under a minute the value shows in seconds and from 60 up in whole minutes. For example,
        /// 45 shows as "45 seconds" and 120 as "2 minutes".
        /// </summary>
        public string TranslatedDisplayText => TimeoutSeconds == 0
            ? "Immediately".Translate()
            : TimeoutSeconds < 60
                ? "<1> seconds".Translate(TimeoutSeconds)
                : "<1> minutes".Translate(TimeoutSeconds / 60);

        /// <summary>
        /// These are the default steps. All values of a minute and above are whole minutes.
        /// </summary>
        public static IEnumerable<TimeoutViewModel> GenerateDefaultSequence()
            => new[] { 0, 3, 5, 10, 15, 30, 60, 120, 300 }.Select(s => new TimeoutViewModel(s));
    }

    /// <summary>
    /// A page of the configuration window.
    /// </summary>
    public class ConfigMenuItemViewModel : ViewModel
    {
        private string _displayText;
        private bool _isSelected;

        public ConfigMenuItemViewModel(string id, string displayText)
        {
            Id = id;
            _displayText = displayText;
        }

        public string Id { get; }

        public string DisplayText
        {
            get => _displayText;
            set
            {
                // The translated text derives from DisplayText, so it is announced together with
                // it.
                if (SetField(ref _displayText, value))
                    OnPropertyChanged(nameof(TranslatedDisplayText));
            }
        }

        public string TranslatedDisplayText => (TranslatedString)DisplayText;

        public bool IsSelected
        {
            get => _isSelected;
            set => SetField(ref _isSelected, value);
        }

        public bool CanDelete { get; set; }

        public bool CanHelp { get; set; }
    }

    public class ConfigGroupMenuItemViewModel
    {
        public ConfigGroupMenuItemViewModel(string id, string title, RawImage icon)
        {
            Id = id;
            Title = title;
            Icon = icon;
        }

        public string Id { get; }

        public string Title { get; }

        public string TranslatedTitle => (TranslatedString)Title;

        public RawImage Icon { get; }

        /// <summary>
        /// Groups start expanded.
        /// </summary>
        public bool IsExpanded { get; set; } = true;

        public ObservableCollectionEx<ConfigMenuItemViewModel> Items { get; } = new ObservableCollectionEx<ConfigMenuItemViewModel>();
    }

    /// <summary>
    /// Where the application update stands; the update page follows it.
    /// </summary>
    public class UpdateViewModel : ViewModel
    {
        private bool _canDownload;
        private bool _canInstall;
        private double _downloadProgress;
        private string _state;

        public bool CanDownload
        {
            get => _canDownload;
            set => SetField(ref _canDownload, value);
        }

        public bool CanInstall
        {
            get => _canInstall;
            set => SetField(ref _canInstall, value);
        }

        /// <summary>
        /// Percent, 0 to 100.
        /// </summary>
        public double DownloadProgress
        {
            get => _downloadProgress;
            set => SetField(ref _downloadProgress, value);
        }

        public string State
        {
            get => _state;
            set
            {
                // TranslatedState derives from State, so it is announced together with it.
                if (SetField(ref _state, value))
                    OnPropertyChanged(nameof(TranslatedState));
            }
        }

        public string TranslatedState => (TranslatedString)State;
    }

    public class LogLevelViewModel
    {
        public LogLevelViewModel(Common.Logging.LogLevel level)
        {
            Level = level;
        }

        public Common.Logging.LogLevel Level { get; }

        /// <summary>
        /// The level's name serves as the text to translate.
        /// </summary>
        public string TranslatedDescription => Level.ToString().Translate();
    }

    public class LogEntryViewModel
    {
        public DateTime Time { get; set; }

        public Common.Logging.LogLevel Level { get; set; }

        public string Message { get; set; }
    }
}
