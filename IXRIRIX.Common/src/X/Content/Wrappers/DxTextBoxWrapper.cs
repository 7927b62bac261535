using System;
using System.Collections.Generic;
using IXRIRIX.Common.Extensions;
using Newtonsoft.Json.Linq;

namespace IXRIRIX.Common.X.Content.Wrappers
{
    /// <summary>
    /// A one-line text input; ValueChanged carries what the user typed.
    /// </summary>
    public class DxTextBoxWrapper : BaseDxWrapper
    {
        private string _text;
        private bool _isPassword;
        private string _placeholder;

        public DxTextBoxWrapper(string type = "textbox", string widget = "dxTextBox", XContentWidth width = XContentWidth.Twofold, string xtype = "TextBox")
            : base(type, widget, width, xtype)
        {
        }

        public event EventHandler<ValueChangedEventArgs> ValueChanged;

        public string Text
        {
            get => _text;
            set
            {
                _text = value;
                Push("value", value);
            }
        }

        public bool IsPassword
        {
            get => _isPassword;
            set
            {
                _isPassword = value;
                // The page only ever receives "password" or "text" here.
                Push("mode", value ? "password" : "text");
            }
        }

        public string Placeholder
        {
            get => _placeholder;
            set
            {
                _placeholder = value;
                Push("placeholder", value);
            }
        }

        /// <summary>
        /// Sends the whole current state, not only what has changed. Value and mode always go;
        /// placeholder goes only when it is not null.
        /// </summary>
        protected override JObject Options()
        {
            var o = base.Options();
            o["value"] = _text;
            o["mode"] = _isPassword ? "password" : "text";
            if (_placeholder != null)
                o["placeholder"] = _placeholder;
            return o;
        }

        protected override IDictionary<string, Action<JToken>> PageEvents()
        {
            var e = base.PageEvents();
            e["valueChanged"] = p =>
            {
                // Writes the field, not Text, so the value the page just reported is not pushed
                // back to it.
                _text = (string)p;
                // Handlers run after the field is updated, so Text already holds the new value.
                ValueChanged.Raise(this, new ValueChangedEventArgs(_text));
            };
            return e;
        }
    }

    /// <summary>
    /// A multi-line text input.
    /// </summary>
    public class DxTextAreaWrapper : DxTextBoxWrapper
    {
        public DxTextAreaWrapper(string type = "textarea", string widget = "dxTextArea", XContentWidth width = XContentWidth.Twofold, string xtype = "TextArea")
            : base(type, widget, width, xtype)
        {
        }
    }

    /// <summary>
    /// A number input limited to Min..Max; its value is the Text.
    /// </summary>
    public class DxNumTextBoxWrapper : DxTextBoxWrapper
    {
        private double? _min;
        private double? _max;

        public DxNumTextBoxWrapper(XContentWidth width = XContentWidth.Twofold)
            : base("numberbox", "dxNumberBox", width, "NumberBox")
        {
        }

        public double? Min
        {
            get => _min;
            set
            {
                _min = value;
                Push("min", value);
            }
        }

        public double? Max
        {
            get => _max;
            set
            {
                _max = value;
                Push("max", value);
            }
        }

        protected override JObject Options()
        {
            var o = base.Options();
            // Both bounds are always sent, including null when unset.
            o["min"] = _min;
            o["max"] = _max;
            return o;
        }
    }

    /// <summary>
    /// A text input with a button beside it (icon and/or text); Clicked is the button.
    /// </summary>
    public class DxActionTextBoxWrapper : DxTextBoxWrapper
    {
        private string _buttonIcon;
        private string _buttonText;
        private bool _isButtonTextTranslated;

        public DxActionTextBoxWrapper(XContentWidth width = XContentWidth.Twofold)
            : base("textbox", "dxActionTextBox", width, "ActionTextBox")
        {
        }

        public event EventHandler Clicked;

        /// <summary>Icon of the button, as a data URI.</summary>
        public string ButtonIcon
        {
            get => _buttonIcon;
            set
            {
                _buttonIcon = value;
                Push("buttonIcon", value);
            }
        }

        public string ButtonText
        {
            get => _buttonText;
            set
            {
                _buttonText = value;
                // Pushes the shown text, not the raw value, so a translated button stays
                // translated after the text changes.
                Push("buttonText", ShownButtonText);
            }
        }

        /// <summary>Whether ButtonText goes through the translator before it is shown.</summary>
        public bool IsButtonTextTranslated
        {
            get => _isButtonTextTranslated;
            set
            {
                _isButtonTextTranslated = value;
                // Turning the flag on or off pushes the text again, switching between translated
                // and raw.
                Push("buttonText", ShownButtonText);
            }
        }

        /// <summary>
        /// Translation happens only when the flag is set and there is text; null or empty text
        /// passes through untranslated.
        /// </summary>
        private string ShownButtonText => _isButtonTextTranslated && !_buttonText.IsNullOrEmpty() ? _buttonText.Translate() : _buttonText;

        protected override JObject Options()
        {
            var o = base.Options();
            o["buttonIcon"] = _buttonIcon;
            o["buttonText"] = ShownButtonText;
            return o;
        }

        protected override IDictionary<string, Action<JToken>> PageEvents()
        {
            var e = base.PageEvents();
            e["click"] = p =>
            {
                // the box's text as it is when the button is pressed
                if (p != null && p.Type == JTokenType.String)
                    Text = (string)p;
                // Raised after Text takes the page's value, so handlers read the text as it was at
                // the click. A payload that is not a string leaves Text unchanged.
                Clicked.Raise(this);
            };
            return e;
        }
    }
}
