/*
 * Edits one call activity in a dialog and previews the subject and description that the resulting
 * CallActivityObject produces. The activity covers the call id, who caused it, direction, start,
 * duration, completion, free extra data and a caller and a called contact. The ActivityObject
 * setter copies an object into the controls and its getter builds a fresh one from them. Code that
 * shows the form can therefore fill it, show it, and read the edited object back after DoButton
 * closes it with DialogResult.OK. Every editable control reports changes to ValueChanged, which
 * keeps the causes-activity combo and the two caused-activity check boxes in step and refreshes
 * the preview. The _ignore flag is the only state these calls share; it suppresses the change
 * events the handler raises itself.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Button = System.Windows.Forms.Button; using TextBox = System.Windows.Forms.TextBox;
using IXRIRIX.Common;
using IXRIRIX.Common.CrmAddin;
using IXRIRIX.Common.Extensions;

namespace CrmAddins.Telleren
{
  public class CallActivityForm : Form
  {
    /// <summary>
    /// True only between the paired assignments inside ValueChanged. While it is set, every nested
    /// change event returns without syncing or refreshing the preview, so the combo and the check
    /// boxes cannot bounce each other's changes back and forth.
    /// </summary>
    private bool _ignore;

    private IContainer components;

    private TextBox CallIdTextBox;

    private Label label1;

    private ComboBox CausesActivityComboBox;

    private Label label2;

    private Label label3;

    private ComboBox DirectionComboBox;

    private Label label4;

    private TextBox ExtraDataTextBox;

    private Label label5;

    private Label label6;

    private DateTimePicker StartDateTimePicker;

    private TextBox DurationTextBox;

    private GroupBox CallerGroupBox;

    private CheckBox CompletedCheckBox;

    private Label label15;

    private TextBox CallerDeptTextBox;

    private Label label14;

    private TextBox CallerDialStringTextBox;

    private Label label13;

    private TextBox CallerDisplayNameTextBox;

    private Label label12;

    private TextBox CallerDisplayTelTextBox;

    private Label label11;

    private TextBox CallerEmailTextBox;

    private Label label10;

    private TextBox CallerFirstNameTextBox;

    private Label label9;

    private TextBox CallerLastNameTextBox;

    private Label label8;

    private TextBox CallerGroupIdTextBox;

    private Label label7;

    private TextBox CallerDdiTextBox;

    private CheckBox CallerCausedActivityCheckBox;

    private CheckBox CallerIsExternalCheckBox;

    private GroupBox CalledGroupBox;

    private Label label16;

    private TextBox CalledDeptTextBox;

    private Label label17;

    private TextBox CalledDialStringTextBox;

    private Label label18;

    private TextBox CalledDisplayNameTextBox;

    private Label label19;

    private TextBox CalledDisplayTelTextBox;

    private Label label20;

    private TextBox CalledEmailTextBox;

    private Label label21;

    private TextBox CalledFirstNameTextBox;

    private Label label22;

    private TextBox CalledLastNameTextBox;

    private Label label23;

    private TextBox CalledGroupIdTextBox;

    private Label label24;

    private TextBox CalledDdiTextBox;

    private CheckBox CalledCausedActivityCheckBox;

    private CheckBox CalledIsExternalCheckBox;

    private Label label25;

    private TextBox SubjectTextBox;

    private Label label26;

    private TextBox DescriptionTextBox;

    private Button DoButton;

    private Label label27;

    private TextBox RecordTextBox;

    /// <summary>
    /// Write-only: the record is displayed but never read back, and ActivityObject does not depend
    /// on it.
    /// </summary>
    internal AddressBookRecord Record
    {
      set
      {
        // The value must be non-null; it also sets the window title.
        RecordTextBox.Text = value.ToString();
        // The id is appended after the type name, so a type named Contact with id 42 gives the
        // title "DoActivityAction for Contact 42".
        base.Text = "DoActivityAction for " + value.Type.Name + " " + value.Id;
      }
    }

    internal CallActivityObject ActivityObject
    {
      get
      {
        // Builds a new object on each read; changing the result does not touch the form. The combo
        // text wins for CausesActivity, then the called box, then the caller box, else Unknown. A
        // duration of "00:02:30" gives 150 seconds, and text that parses neither way gives zero.
        // The picker value is taken as UTC, so 09:52:23 becomes 09:52:23 UTC whatever the local
        // zone.
        long seconds;
        // Duration tries a whole number first, so "90" means 90 seconds rather than the 90 days
        // TimeSpan.TryParse would give. The combo text is parsed ignoring case here, while
        // ValueChanged parses it case-sensitively. ExtraData is always stored as the box's string
        // under that single key.
        return new CallActivityObject
        {
          Called = new ActivityContact
          {
            CausedActivity = CalledCausedActivityCheckBox.Checked,
            Ddi = CalledDdiTextBox.Text,
            Department = CalledDeptTextBox.Text,
            DialString = CalledDialStringTextBox.Text,
            DisplayName = CalledDisplayNameTextBox.Text,
            DisplayTel = CalledDisplayTelTextBox.Text,
            Email = CalledEmailTextBox.Text,
            FirstName = CalledFirstNameTextBox.Text,
            GroupId = CalledGroupIdTextBox.Text,
            IsExternal = CalledIsExternalCheckBox.Checked,
            LastName = CalledLastNameTextBox.Text
          },
          Caller = new ActivityContact
          {
            CausedActivity = CallerCausedActivityCheckBox.Checked,
            Ddi = CallerDdiTextBox.Text,
            LastName = CallerLastNameTextBox.Text,
            IsExternal = CallerIsExternalCheckBox.Checked,
            GroupId = CallerGroupIdTextBox.Text,
            Department = CallerDeptTextBox.Text,
            DialString = CallerDialStringTextBox.Text,
            DisplayName = CallerDisplayNameTextBox.Text,
            DisplayTel = CallerDisplayTelTextBox.Text,
            Email = CallerEmailTextBox.Text,
            FirstName = CallerFirstNameTextBox.Text
          },
          CallId = CallIdTextBox.Text,
          CausesActivity = (Enum.TryParse<CausesActivityContact>(CausesActivityComboBox.Text, true, out var causesActivity) ? causesActivity : (CalledCausedActivityCheckBox.Checked ? CausesActivityContact.Called : (CallerCausedActivityCheckBox.Checked ? CausesActivityContact.Caller : CausesActivityContact.Unknown))),
          Completed = CompletedCheckBox.Checked,
          Duration = (long.TryParse(DurationTextBox.Text, out seconds) ? TimeSpan.FromSeconds(seconds) : (TimeSpan.TryParse(DurationTextBox.Text, out var duration) ? duration : TimeSpan.Zero)),
          Start = new DateTimeOffset(StartDateTimePicker.Value, TimeSpan.Zero).UtcDateTime,
          Direction = (Enum.TryParse<CallDirection>(DirectionComboBox.Text, true, out var direction) ? direction : CallDirection.Unknown),
          CustomData = new Dictionary<string, object>
          {
            {
              "ExtraData",
              ExtraDataTextBox.Text
            }
          }
        };
      }
      set
      {
        // Called and Caller must be non-null. Each assignment raises ValueChanged, so the preview
        // is recomputed many times while the form is only partly filled.
        CalledCausedActivityCheckBox.Checked = value.Called.CausedActivity;
        CalledDdiTextBox.Text = value.Called.Ddi;
        CalledDeptTextBox.Text = value.Called.Department;
        CalledDialStringTextBox.Text = value.Called.DialString;
        CalledDisplayNameTextBox.Text = value.Called.DisplayName;
        CalledDisplayTelTextBox.Text = value.Called.DisplayTel;
        CalledEmailTextBox.Text = value.Called.Email;
        CalledFirstNameTextBox.Text = value.Called.FirstName;
        CalledGroupIdTextBox.Text = value.Called.GroupId;
        CalledIsExternalCheckBox.Checked = value.Called.IsExternal;
        CalledLastNameTextBox.Text = value.Called.LastName;
        // If this changes the caller box, ValueChanged sets the called box to the opposite,
        // replacing the value copied above; the combo assignment below then decides both boxes.
        CallerCausedActivityCheckBox.Checked = value.Caller.CausedActivity;
        CallerDdiTextBox.Text = value.Caller.Ddi;
        CallerDeptTextBox.Text = value.Caller.Department;
        CallerDialStringTextBox.Text = value.Caller.DialString;
        CallerDisplayNameTextBox.Text = value.Caller.DisplayName;
        CallerDisplayTelTextBox.Text = value.Caller.DisplayTel;
        CallerEmailTextBox.Text = value.Caller.Email;
        CallerFirstNameTextBox.Text = value.Caller.FirstName;
        CallerGroupIdTextBox.Text = value.Caller.GroupId;
        CallerIsExternalCheckBox.Checked = value.Caller.IsExternal;
        CallerLastNameTextBox.Text = value.Caller.LastName;
        CallIdTextBox.Text = value.CallId;
        // Set after both check boxes: when the text changes, its handler re-derives both boxes
        // from it, so their final state follows CausesActivity.
        CausesActivityComboBox.Text = value.CausesActivity.ToString();
        CompletedCheckBox.Checked = value.Completed;
        // The TimeSpan text, such as "00:02:30", is read back by TimeSpan.TryParse in the getter.
        DurationTextBox.Text = value.Duration.ToString();
        // Missing CustomData or a missing "ExtraData" entry leaves the box empty.
        ExtraDataTextBox.Text = value.CustomData?.GetValueOrDefault("ExtraData")?.ToString();
        // DateTimePicker throws ArgumentOutOfRangeException for a value outside its MinDate and
        // MaxDate, so a default, unset DateTime in Start fails here.
        StartDateTimePicker.Value = value.Start;
        // Any text the getter cannot parse, including no selection at all, reads back as Unknown.
        DirectionComboBox.Text = value.Direction.ToString();
      }
    }

    public CallActivityForm()
    {
      InitializeComponent();
    }

    /// <summary>
    /// Shared handler for the change event of every editable control; the read-only subject,
    /// description and record boxes do not raise it. The sync branches run before the preview is
    /// rebuilt, so the preview always reflects the already-synced state.
    /// </summary>
    private void ValueChanged(object sender, EventArgs e)
    {
      if (!_ignore)
      {
        if (sender == CausesActivityComboBox)
        {
          // Setting the check boxes below raises ValueChanged again; the flag stops that nested
          // call from syncing back or rebuilding the preview halfway.
          _ignore = true;
          // An empty selection or unparseable text leaves both check boxes as they are.
          if (CausesActivityComboBox.SelectedIndex != -1 && Enum.TryParse<CausesActivityContact>(CausesActivityComboBox.Text, out var result))
          {
            // Worked cases: Caller checks only the caller box, Called checks only the called box,
            // and Unknown clears both.
            CallerCausedActivityCheckBox.Checked = result == CausesActivityContact.Caller;
            CalledCausedActivityCheckBox.Checked = result == CausesActivityContact.Called;
          }
          _ignore = false;
        }
        // Only the caller box drives this pairing. Toggling the called box directly refreshes the
        // preview but leaves the caller box and the combo unchanged.
        if (sender == CallerCausedActivityCheckBox)
        {
          _ignore = true;
          // Toggling the caller box always sets the called box to the opposite, so afterwards
          // exactly one of the two is checked.
          CalledCausedActivityCheckBox.Checked = !CallerCausedActivityCheckBox.Checked;
          // DropDownList only accepts item text, so this selects the matching item and keeps the
          // combo in step with the boxes.
          CausesActivityComboBox.Text = (CalledCausedActivityCheckBox.Checked ? CausesActivityContact.Called.ToString() : (CallerCausedActivityCheckBox.Checked ? CausesActivityContact.Caller.ToString() : CausesActivityContact.Unknown.ToString()));
          _ignore = false;
        }
        // Rebuilds the whole object on every edit so the read-only subject and description always
        // show what the current input would produce.
        CallActivityObject activityObject = ActivityObject;
        SubjectTextBox.Text = activityObject.Subject;
        DescriptionTextBox.Text = activityObject.Description;
      }
    }

    private void DoButton_Click(object sender, EventArgs e)
    {
      // Lets the code that shows this form tell confirmation apart from closing it; Enter does the
      // same because this is the AcceptButton.
      base.DialogResult = System.Windows.Forms.DialogResult.OK;
      Close();
    }

    /// <summary>
    /// components is disposed only on an explicit Dispose, not from a finalizer; the base Form
    /// disposes the child controls.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing && components != null)
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Creates and lays out every control, wires each input's change event to ValueChanged and the
    /// button's Click to DoButton_Click, and makes the button the AcceptButton. Both combos use
    /// DropDownList, so their text can only be one of the listed items or empty. The caller and
    /// called group boxes share the same inner positions and tab order.
    /// </summary>
    private void InitializeComponent()
    {
      CallIdTextBox = new System.Windows.Forms.TextBox();
      label1 = new System.Windows.Forms.Label();
      CausesActivityComboBox = new System.Windows.Forms.ComboBox();
      label2 = new System.Windows.Forms.Label();
      label3 = new System.Windows.Forms.Label();
      DirectionComboBox = new System.Windows.Forms.ComboBox();
      label4 = new System.Windows.Forms.Label();
      ExtraDataTextBox = new System.Windows.Forms.TextBox();
      label5 = new System.Windows.Forms.Label();
      label6 = new System.Windows.Forms.Label();
      StartDateTimePicker = new System.Windows.Forms.DateTimePicker();
      DurationTextBox = new System.Windows.Forms.TextBox();
      CallerGroupBox = new System.Windows.Forms.GroupBox();
      label15 = new System.Windows.Forms.Label();
      CallerDeptTextBox = new System.Windows.Forms.TextBox();
      label14 = new System.Windows.Forms.Label();
      CallerDialStringTextBox = new System.Windows.Forms.TextBox();
      label13 = new System.Windows.Forms.Label();
      CallerDisplayNameTextBox = new System.Windows.Forms.TextBox();
      label12 = new System.Windows.Forms.Label();
      CallerDisplayTelTextBox = new System.Windows.Forms.TextBox();
      label11 = new System.Windows.Forms.Label();
      CallerEmailTextBox = new System.Windows.Forms.TextBox();
      label10 = new System.Windows.Forms.Label();
      CallerFirstNameTextBox = new System.Windows.Forms.TextBox();
      label9 = new System.Windows.Forms.Label();
      CallerLastNameTextBox = new System.Windows.Forms.TextBox();
      label8 = new System.Windows.Forms.Label();
      CallerGroupIdTextBox = new System.Windows.Forms.TextBox();
      label7 = new System.Windows.Forms.Label();
      CallerDdiTextBox = new System.Windows.Forms.TextBox();
      CallerCausedActivityCheckBox = new System.Windows.Forms.CheckBox();
      CallerIsExternalCheckBox = new System.Windows.Forms.CheckBox();
      CompletedCheckBox = new System.Windows.Forms.CheckBox();
      CalledGroupBox = new System.Windows.Forms.GroupBox();
      label16 = new System.Windows.Forms.Label();
      CalledDeptTextBox = new System.Windows.Forms.TextBox();
      label17 = new System.Windows.Forms.Label();
      CalledDialStringTextBox = new System.Windows.Forms.TextBox();
      label18 = new System.Windows.Forms.Label();
      CalledDisplayNameTextBox = new System.Windows.Forms.TextBox();
      label19 = new System.Windows.Forms.Label();
      CalledDisplayTelTextBox = new System.Windows.Forms.TextBox();
      label20 = new System.Windows.Forms.Label();
      CalledEmailTextBox = new System.Windows.Forms.TextBox();
      label21 = new System.Windows.Forms.Label();
      CalledFirstNameTextBox = new System.Windows.Forms.TextBox();
      label22 = new System.Windows.Forms.Label();
      CalledLastNameTextBox = new System.Windows.Forms.TextBox();
      label23 = new System.Windows.Forms.Label();
      CalledGroupIdTextBox = new System.Windows.Forms.TextBox();
      label24 = new System.Windows.Forms.Label();
      CalledDdiTextBox = new System.Windows.Forms.TextBox();
      CalledCausedActivityCheckBox = new System.Windows.Forms.CheckBox();
      CalledIsExternalCheckBox = new System.Windows.Forms.CheckBox();
      label25 = new System.Windows.Forms.Label();
      SubjectTextBox = new System.Windows.Forms.TextBox();
      label26 = new System.Windows.Forms.Label();
      DescriptionTextBox = new System.Windows.Forms.TextBox();
      DoButton = new System.Windows.Forms.Button();
      label27 = new System.Windows.Forms.Label();
      RecordTextBox = new System.Windows.Forms.TextBox();
      CallerGroupBox.SuspendLayout();
      CalledGroupBox.SuspendLayout();
      base.SuspendLayout();
      CallIdTextBox.Location = new System.Drawing.Point(99, 41);
      CallIdTextBox.Name = "CallIdTextBox";
      CallIdTextBox.Size = new System.Drawing.Size(162, 20);
      CallIdTextBox.TabIndex = 3;
      CallIdTextBox.TextChanged += new System.EventHandler(ValueChanged);
      label1.AutoSize = true;
      label1.Location = new System.Drawing.Point(11, 44);
      label1.Name = "label1";
      label1.Size = new System.Drawing.Size(37, 13);
      label1.TabIndex = 2;
      label1.Text = "call id:";
      CausesActivityComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      CausesActivityComboBox.FormattingEnabled = true;
      CausesActivityComboBox.Items.AddRange(new object[3] { "Unknown", "Caller", "Called" });
      CausesActivityComboBox.Location = new System.Drawing.Point(99, 67);
      CausesActivityComboBox.Name = "CausesActivityComboBox";
      CausesActivityComboBox.Size = new System.Drawing.Size(162, 21);
      CausesActivityComboBox.TabIndex = 5;
      CausesActivityComboBox.TextChanged += new System.EventHandler(ValueChanged);
      label2.AutoSize = true;
      label2.Location = new System.Drawing.Point(11, 70);
      label2.Name = "label2";
      label2.Size = new System.Drawing.Size(80, 13);
      label2.TabIndex = 4;
      label2.Text = "causes activity:";
      label3.AutoSize = true;
      label3.Location = new System.Drawing.Point(11, 97);
      label3.Name = "label3";
      label3.Size = new System.Drawing.Size(50, 13);
      label3.TabIndex = 6;
      label3.Text = "direction:";
      DirectionComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      DirectionComboBox.FormattingEnabled = true;
      DirectionComboBox.Items.AddRange(new object[6] { "None", "Internal", "Incoming", "Outgoing", "Meeting", "Unknown" });
      DirectionComboBox.Location = new System.Drawing.Point(99, 94);
      DirectionComboBox.Name = "DirectionComboBox";
      DirectionComboBox.Size = new System.Drawing.Size(162, 21);
      DirectionComboBox.TabIndex = 7;
      DirectionComboBox.TextChanged += new System.EventHandler(ValueChanged);
      label4.AutoSize = true;
      label4.Location = new System.Drawing.Point(11, 199);
      label4.Name = "label4";
      label4.Size = new System.Drawing.Size(57, 13);
      label4.TabIndex = 13;
      label4.Text = "extra data:";
      ExtraDataTextBox.Location = new System.Drawing.Point(99, 196);
      ExtraDataTextBox.Multiline = true;
      ExtraDataTextBox.Name = "ExtraDataTextBox";
      ExtraDataTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Both;
      ExtraDataTextBox.Size = new System.Drawing.Size(162, 145);
      ExtraDataTextBox.TabIndex = 14;
      ExtraDataTextBox.WordWrap = false;
      ExtraDataTextBox.TextChanged += new System.EventHandler(ValueChanged);
      label5.AutoSize = true;
      label5.Location = new System.Drawing.Point(11, 127);
      label5.Name = "label5";
      label5.Size = new System.Drawing.Size(30, 13);
      label5.TabIndex = 8;
      label5.Text = "start:";
      label6.AutoSize = true;
      label6.Location = new System.Drawing.Point(11, 150);
      label6.Name = "label6";
      label6.Size = new System.Drawing.Size(48, 13);
      label6.TabIndex = 10;
      label6.Text = "duration:";
      StartDateTimePicker.CustomFormat = "yyyy-MMM-dd HH:mm:ss";
      StartDateTimePicker.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
      StartDateTimePicker.Location = new System.Drawing.Point(99, 121);
      StartDateTimePicker.Name = "StartDateTimePicker";
      StartDateTimePicker.Size = new System.Drawing.Size(162, 20);
      StartDateTimePicker.TabIndex = 9;
      StartDateTimePicker.Value = new System.DateTime(2023, 12, 20, 9, 52, 23);
      StartDateTimePicker.ValueChanged += new System.EventHandler(ValueChanged);
      DurationTextBox.Location = new System.Drawing.Point(99, 147);
      DurationTextBox.Name = "DurationTextBox";
      DurationTextBox.Size = new System.Drawing.Size(162, 20);
      DurationTextBox.TabIndex = 11;
      DurationTextBox.TextChanged += new System.EventHandler(ValueChanged);
      CallerGroupBox.Controls.Add(label15);
      CallerGroupBox.Controls.Add(CallerDeptTextBox);
      CallerGroupBox.Controls.Add(label14);
      CallerGroupBox.Controls.Add(CallerDialStringTextBox);
      CallerGroupBox.Controls.Add(label13);
      CallerGroupBox.Controls.Add(CallerDisplayNameTextBox);
      CallerGroupBox.Controls.Add(label12);
      CallerGroupBox.Controls.Add(CallerDisplayTelTextBox);
      CallerGroupBox.Controls.Add(label11);
      CallerGroupBox.Controls.Add(CallerEmailTextBox);
      CallerGroupBox.Controls.Add(label10);
      CallerGroupBox.Controls.Add(CallerFirstNameTextBox);
      CallerGroupBox.Controls.Add(label9);
      CallerGroupBox.Controls.Add(CallerLastNameTextBox);
      CallerGroupBox.Controls.Add(label8);
      CallerGroupBox.Controls.Add(CallerGroupIdTextBox);
      CallerGroupBox.Controls.Add(label7);
      CallerGroupBox.Controls.Add(CallerDdiTextBox);
      CallerGroupBox.Controls.Add(CallerCausedActivityCheckBox);
      CallerGroupBox.Controls.Add(CallerIsExternalCheckBox);
      CallerGroupBox.Location = new System.Drawing.Point(267, 38);
      CallerGroupBox.Name = "CallerGroupBox";
      CallerGroupBox.Size = new System.Drawing.Size(205, 303);
      CallerGroupBox.TabIndex = 15;
      CallerGroupBox.TabStop = false;
      CallerGroupBox.Text = "caller";
      label15.AutoSize = true;
      label15.Location = new System.Drawing.Point(6, 178);
      label15.Name = "label15";
      label15.Size = new System.Drawing.Size(63, 13);
      label15.TabIndex = 12;
      label15.Text = "department:";
      CallerDeptTextBox.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
      CallerDeptTextBox.Location = new System.Drawing.Point(85, 175);
      CallerDeptTextBox.Name = "CallerDeptTextBox";
      CallerDeptTextBox.Size = new System.Drawing.Size(114, 20);
      CallerDeptTextBox.TabIndex = 13;
      CallerDeptTextBox.TextChanged += new System.EventHandler(ValueChanged);
      label14.AutoSize = true;
      label14.Location = new System.Drawing.Point(6, 22);
      label14.Name = "label14";
      label14.Size = new System.Drawing.Size(54, 13);
      label14.TabIndex = 0;
      label14.Text = "dial string:";
      CallerDialStringTextBox.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
      CallerDialStringTextBox.Location = new System.Drawing.Point(85, 19);
      CallerDialStringTextBox.Name = "CallerDialStringTextBox";
      CallerDialStringTextBox.Size = new System.Drawing.Size(114, 20);
      CallerDialStringTextBox.TabIndex = 1;
      CallerDialStringTextBox.TextChanged += new System.EventHandler(ValueChanged);
      label13.AutoSize = true;
      label13.Location = new System.Drawing.Point(6, 152);
      label13.Name = "label13";
      label13.Size = new System.Drawing.Size(71, 13);
      label13.TabIndex = 10;
      label13.Text = "display name:";
      CallerDisplayNameTextBox.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
      CallerDisplayNameTextBox.Location = new System.Drawing.Point(85, 149);
      CallerDisplayNameTextBox.Name = "CallerDisplayNameTextBox";
      CallerDisplayNameTextBox.Size = new System.Drawing.Size(114, 20);
      CallerDisplayNameTextBox.TabIndex = 11;
      CallerDisplayNameTextBox.TextChanged += new System.EventHandler(ValueChanged);
      label12.AutoSize = true;
      label12.Location = new System.Drawing.Point(6, 48);
      label12.Name = "label12";
      label12.Size = new System.Drawing.Size(56, 13);
      label12.TabIndex = 2;
      label12.Text = "display tel:";
      CallerDisplayTelTextBox.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
      CallerDisplayTelTextBox.Location = new System.Drawing.Point(85, 45);
      CallerDisplayTelTextBox.Name = "CallerDisplayTelTextBox";
      CallerDisplayTelTextBox.Size = new System.Drawing.Size(114, 20);
      CallerDisplayTelTextBox.TabIndex = 3;
      CallerDisplayTelTextBox.TextChanged += new System.EventHandler(ValueChanged);
      label11.AutoSize = true;
      label11.Location = new System.Drawing.Point(6, 204);
      label11.Name = "label11";
      label11.Size = new System.Drawing.Size(34, 13);
      label11.TabIndex = 14;
      label11.Text = "email:";
      CallerEmailTextBox.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
      CallerEmailTextBox.Location = new System.Drawing.Point(85, 201);
      CallerEmailTextBox.Name = "CallerEmailTextBox";
      CallerEmailTextBox.Size = new System.Drawing.Size(114, 20);
      CallerEmailTextBox.TabIndex = 15;
      CallerEmailTextBox.TextChanged += new System.EventHandler(ValueChanged);
      label10.AutoSize = true;
      label10.Location = new System.Drawing.Point(6, 100);
      label10.Name = "label10";
      label10.Size = new System.Drawing.Size(55, 13);
      label10.TabIndex = 6;
      label10.Text = "first name:";
      CallerFirstNameTextBox.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
      CallerFirstNameTextBox.Location = new System.Drawing.Point(85, 97);
      CallerFirstNameTextBox.Name = "CallerFirstNameTextBox";
      CallerFirstNameTextBox.Size = new System.Drawing.Size(114, 20);
      CallerFirstNameTextBox.TabIndex = 7;
      CallerFirstNameTextBox.TextChanged += new System.EventHandler(ValueChanged);
      label9.AutoSize = true;
      label9.Location = new System.Drawing.Point(6, 126);
      label9.Name = "label9";
      label9.Size = new System.Drawing.Size(55, 13);
      label9.TabIndex = 8;
      label9.Text = "last name:";
      CallerLastNameTextBox.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
      CallerLastNameTextBox.Location = new System.Drawing.Point(85, 123);
      CallerLastNameTextBox.Name = "CallerLastNameTextBox";
      CallerLastNameTextBox.Size = new System.Drawing.Size(114, 20);
      CallerLastNameTextBox.TabIndex = 9;
      CallerLastNameTextBox.TextChanged += new System.EventHandler(ValueChanged);
      label8.AutoSize = true;
      label8.Location = new System.Drawing.Point(6, 230);
      label8.Name = "label8";
      label8.Size = new System.Drawing.Size(48, 13);
      label8.TabIndex = 16;
      label8.Text = "group id:";
      CallerGroupIdTextBox.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
      CallerGroupIdTextBox.Location = new System.Drawing.Point(85, 227);
      CallerGroupIdTextBox.Name = "CallerGroupIdTextBox";
      CallerGroupIdTextBox.Size = new System.Drawing.Size(114, 20);
      CallerGroupIdTextBox.TabIndex = 17;
      CallerGroupIdTextBox.TextChanged += new System.EventHandler(ValueChanged);
      label7.AutoSize = true;
      label7.Location = new System.Drawing.Point(6, 74);
      label7.Name = "label7";
      label7.Size = new System.Drawing.Size(24, 13);
      label7.TabIndex = 4;
      label7.Text = "ddi:";
      CallerDdiTextBox.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
      CallerDdiTextBox.Location = new System.Drawing.Point(85, 71);
      CallerDdiTextBox.Name = "CallerDdiTextBox";
      CallerDdiTextBox.Size = new System.Drawing.Size(114, 20);
      CallerDdiTextBox.TabIndex = 5;
      CallerDdiTextBox.TextChanged += new System.EventHandler(ValueChanged);
      CallerCausedActivityCheckBox.AutoSize = true;
      CallerCausedActivityCheckBox.Location = new System.Drawing.Point(85, 276);
      CallerCausedActivityCheckBox.Name = "CallerCausedActivityCheckBox";
      CallerCausedActivityCheckBox.Size = new System.Drawing.Size(97, 17);
      CallerCausedActivityCheckBox.TabIndex = 19;
      CallerCausedActivityCheckBox.Text = "caused activity";
      CallerCausedActivityCheckBox.UseVisualStyleBackColor = true;
      CallerCausedActivityCheckBox.CheckedChanged += new System.EventHandler(ValueChanged);
      CallerIsExternalCheckBox.AutoSize = true;
      CallerIsExternalCheckBox.Location = new System.Drawing.Point(85, 253);
      CallerIsExternalCheckBox.Name = "CallerIsExternalCheckBox";
      CallerIsExternalCheckBox.Size = new System.Drawing.Size(73, 17);
      CallerIsExternalCheckBox.TabIndex = 18;
      CallerIsExternalCheckBox.Text = "is external";
      CallerIsExternalCheckBox.UseVisualStyleBackColor = true;
      CallerIsExternalCheckBox.CheckedChanged += new System.EventHandler(ValueChanged);
      CompletedCheckBox.AutoSize = true;
      CompletedCheckBox.Location = new System.Drawing.Point(99, 173);
      CompletedCheckBox.Name = "CompletedCheckBox";
      CompletedCheckBox.Size = new System.Drawing.Size(75, 17);
      CompletedCheckBox.TabIndex = 12;
      CompletedCheckBox.Text = "completed";
      CompletedCheckBox.UseVisualStyleBackColor = true;
      CompletedCheckBox.CheckedChanged += new System.EventHandler(ValueChanged);
      CalledGroupBox.Controls.Add(label16);
      CalledGroupBox.Controls.Add(CalledDeptTextBox);
      CalledGroupBox.Controls.Add(label17);
      CalledGroupBox.Controls.Add(CalledDialStringTextBox);
      CalledGroupBox.Controls.Add(label18);
      CalledGroupBox.Controls.Add(CalledDisplayNameTextBox);
      CalledGroupBox.Controls.Add(label19);
      CalledGroupBox.Controls.Add(CalledDisplayTelTextBox);
      CalledGroupBox.Controls.Add(label20);
      CalledGroupBox.Controls.Add(CalledEmailTextBox);
      CalledGroupBox.Controls.Add(label21);
      CalledGroupBox.Controls.Add(CalledFirstNameTextBox);
      CalledGroupBox.Controls.Add(label22);
      CalledGroupBox.Controls.Add(CalledLastNameTextBox);
      CalledGroupBox.Controls.Add(label23);
      CalledGroupBox.Controls.Add(CalledGroupIdTextBox);
      CalledGroupBox.Controls.Add(label24);
      CalledGroupBox.Controls.Add(CalledDdiTextBox);
      CalledGroupBox.Controls.Add(CalledCausedActivityCheckBox);
      CalledGroupBox.Controls.Add(CalledIsExternalCheckBox);
      CalledGroupBox.Location = new System.Drawing.Point(478, 38);
      CalledGroupBox.Name = "CalledGroupBox";
      CalledGroupBox.Size = new System.Drawing.Size(205, 303);
      CalledGroupBox.TabIndex = 16;
      CalledGroupBox.TabStop = false;
      CalledGroupBox.Text = "called";
      label16.AutoSize = true;
      label16.Location = new System.Drawing.Point(6, 178);
      label16.Name = "label16";
      label16.Size = new System.Drawing.Size(63, 13);
      label16.TabIndex = 12;
      label16.Text = "department:";
      CalledDeptTextBox.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
      CalledDeptTextBox.Location = new System.Drawing.Point(85, 175);
      CalledDeptTextBox.Name = "CalledDeptTextBox";
      CalledDeptTextBox.Size = new System.Drawing.Size(114, 20);
      CalledDeptTextBox.TabIndex = 13;
      CalledDeptTextBox.TextChanged += new System.EventHandler(ValueChanged);
      label17.AutoSize = true;
      label17.Location = new System.Drawing.Point(6, 22);
      label17.Name = "label17";
      label17.Size = new System.Drawing.Size(54, 13);
      label17.TabIndex = 0;
      label17.Text = "dial string:";
      CalledDialStringTextBox.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
      CalledDialStringTextBox.Location = new System.Drawing.Point(85, 19);
      CalledDialStringTextBox.Name = "CalledDialStringTextBox";
      CalledDialStringTextBox.Size = new System.Drawing.Size(114, 20);
      CalledDialStringTextBox.TabIndex = 1;
      CalledDialStringTextBox.TextChanged += new System.EventHandler(ValueChanged);
      label18.AutoSize = true;
      label18.Location = new System.Drawing.Point(6, 152);
      label18.Name = "label18";
      label18.Size = new System.Drawing.Size(71, 13);
      label18.TabIndex = 10;
      label18.Text = "display name:";
      CalledDisplayNameTextBox.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
      CalledDisplayNameTextBox.Location = new System.Drawing.Point(85, 149);
      CalledDisplayNameTextBox.Name = "CalledDisplayNameTextBox";
      CalledDisplayNameTextBox.Size = new System.Drawing.Size(114, 20);
      CalledDisplayNameTextBox.TabIndex = 11;
      CalledDisplayNameTextBox.TextChanged += new System.EventHandler(ValueChanged);
      label19.AutoSize = true;
      label19.Location = new System.Drawing.Point(6, 48);
      label19.Name = "label19";
      label19.Size = new System.Drawing.Size(56, 13);
      label19.TabIndex = 2;
      label19.Text = "display tel:";
      CalledDisplayTelTextBox.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
      CalledDisplayTelTextBox.Location = new System.Drawing.Point(85, 45);
      CalledDisplayTelTextBox.Name = "CalledDisplayTelTextBox";
      CalledDisplayTelTextBox.Size = new System.Drawing.Size(114, 20);
      CalledDisplayTelTextBox.TabIndex = 3;
      CalledDisplayTelTextBox.TextChanged += new System.EventHandler(ValueChanged);
      label20.AutoSize = true;
      label20.Location = new System.Drawing.Point(6, 204);
      label20.Name = "label20";
      label20.Size = new System.Drawing.Size(34, 13);
      label20.TabIndex = 14;
      label20.Text = "email:";
      CalledEmailTextBox.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
      CalledEmailTextBox.Location = new System.Drawing.Point(85, 201);
      CalledEmailTextBox.Name = "CalledEmailTextBox";
      CalledEmailTextBox.Size = new System.Drawing.Size(114, 20);
      CalledEmailTextBox.TabIndex = 15;
      CalledEmailTextBox.TextChanged += new System.EventHandler(ValueChanged);
      label21.AutoSize = true;
      label21.Location = new System.Drawing.Point(6, 100);
      label21.Name = "label21";
      label21.Size = new System.Drawing.Size(55, 13);
      label21.TabIndex = 6;
      label21.Text = "first name:";
      CalledFirstNameTextBox.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
      CalledFirstNameTextBox.Location = new System.Drawing.Point(85, 97);
      CalledFirstNameTextBox.Name = "CalledFirstNameTextBox";
      CalledFirstNameTextBox.Size = new System.Drawing.Size(114, 20);
      CalledFirstNameTextBox.TabIndex = 7;
      CalledFirstNameTextBox.TextChanged += new System.EventHandler(ValueChanged);
      label22.AutoSize = true;
      label22.Location = new System.Drawing.Point(6, 126);
      label22.Name = "label22";
      label22.Size = new System.Drawing.Size(55, 13);
      label22.TabIndex = 8;
      label22.Text = "last name:";
      CalledLastNameTextBox.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
      CalledLastNameTextBox.Location = new System.Drawing.Point(85, 123);
      CalledLastNameTextBox.Name = "CalledLastNameTextBox";
      CalledLastNameTextBox.Size = new System.Drawing.Size(114, 20);
      CalledLastNameTextBox.TabIndex = 9;
      CalledLastNameTextBox.TextChanged += new System.EventHandler(ValueChanged);
      label23.AutoSize = true;
      label23.Location = new System.Drawing.Point(6, 230);
      label23.Name = "label23";
      label23.Size = new System.Drawing.Size(48, 13);
      label23.TabIndex = 16;
      label23.Text = "group id:";
      CalledGroupIdTextBox.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
      CalledGroupIdTextBox.Location = new System.Drawing.Point(85, 227);
      CalledGroupIdTextBox.Name = "CalledGroupIdTextBox";
      CalledGroupIdTextBox.Size = new System.Drawing.Size(114, 20);
      CalledGroupIdTextBox.TabIndex = 17;
      CalledGroupIdTextBox.TextChanged += new System.EventHandler(ValueChanged);
      label24.AutoSize = true;
      label24.Location = new System.Drawing.Point(6, 74);
      label24.Name = "label24";
      label24.Size = new System.Drawing.Size(24, 13);
      label24.TabIndex = 4;
      label24.Text = "ddi:";
      CalledDdiTextBox.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
      CalledDdiTextBox.Location = new System.Drawing.Point(85, 71);
      CalledDdiTextBox.Name = "CalledDdiTextBox";
      CalledDdiTextBox.Size = new System.Drawing.Size(114, 20);
      CalledDdiTextBox.TabIndex = 5;
      CalledDdiTextBox.TextChanged += new System.EventHandler(ValueChanged);
      CalledCausedActivityCheckBox.AutoSize = true;
      CalledCausedActivityCheckBox.Location = new System.Drawing.Point(85, 276);
      CalledCausedActivityCheckBox.Name = "CalledCausedActivityCheckBox";
      CalledCausedActivityCheckBox.Size = new System.Drawing.Size(97, 17);
      CalledCausedActivityCheckBox.TabIndex = 19;
      CalledCausedActivityCheckBox.Text = "caused activity";
      CalledCausedActivityCheckBox.UseVisualStyleBackColor = true;
      CalledCausedActivityCheckBox.CheckedChanged += new System.EventHandler(ValueChanged);
      CalledIsExternalCheckBox.AutoSize = true;
      CalledIsExternalCheckBox.Location = new System.Drawing.Point(85, 253);
      CalledIsExternalCheckBox.Name = "CalledIsExternalCheckBox";
      CalledIsExternalCheckBox.Size = new System.Drawing.Size(73, 17);
      CalledIsExternalCheckBox.TabIndex = 18;
      CalledIsExternalCheckBox.Text = "is external";
      CalledIsExternalCheckBox.UseVisualStyleBackColor = true;
      CalledIsExternalCheckBox.CheckedChanged += new System.EventHandler(ValueChanged);
      label25.AutoSize = true;
      label25.Location = new System.Drawing.Point(12, 15);
      label25.Name = "label25";
      label25.Size = new System.Drawing.Size(44, 13);
      label25.TabIndex = 0;
      label25.Text = "subject:";
      SubjectTextBox.Location = new System.Drawing.Point(99, 12);
      SubjectTextBox.Name = "SubjectTextBox";
      SubjectTextBox.ReadOnly = true;
      SubjectTextBox.Size = new System.Drawing.Size(584, 20);
      SubjectTextBox.TabIndex = 1;
      label26.AutoSize = true;
      label26.Location = new System.Drawing.Point(11, 347);
      label26.Name = "label26";
      label26.Size = new System.Drawing.Size(61, 13);
      label26.TabIndex = 17;
      label26.Text = "description:";
      DescriptionTextBox.Location = new System.Drawing.Point(99, 347);
      DescriptionTextBox.Multiline = true;
      DescriptionTextBox.Name = "DescriptionTextBox";
      DescriptionTextBox.ReadOnly = true;
      DescriptionTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Both;
      DescriptionTextBox.Size = new System.Drawing.Size(584, 119);
      DescriptionTextBox.TabIndex = 18;
      DescriptionTextBox.WordWrap = false;
      DoButton.Location = new System.Drawing.Point(563, 472);
      DoButton.Name = "DoButton";
      DoButton.Size = new System.Drawing.Size(120, 27);
      DoButton.TabIndex = 21;
      DoButton.Text = "do activity action";
      DoButton.UseVisualStyleBackColor = true;
      DoButton.Click += new System.EventHandler(DoButton_Click);
      label27.AutoSize = true;
      label27.Location = new System.Drawing.Point(12, 479);
      label27.Name = "label27";
      label27.Size = new System.Drawing.Size(40, 13);
      label27.TabIndex = 19;
      label27.Text = "record:";
      RecordTextBox.Location = new System.Drawing.Point(99, 476);
      RecordTextBox.Name = "RecordTextBox";
      RecordTextBox.ReadOnly = true;
      RecordTextBox.Size = new System.Drawing.Size(458, 20);
      RecordTextBox.TabIndex = 20;
      base.AcceptButton = DoButton;
      base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
      base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      base.ClientSize = new System.Drawing.Size(695, 511);
      base.Controls.Add(RecordTextBox);
      base.Controls.Add(label27);
      base.Controls.Add(DoButton);
      base.Controls.Add(label26);
      base.Controls.Add(DescriptionTextBox);
      base.Controls.Add(label25);
      base.Controls.Add(SubjectTextBox);
      base.Controls.Add(CalledGroupBox);
      base.Controls.Add(CompletedCheckBox);
      base.Controls.Add(CallerGroupBox);
      base.Controls.Add(DurationTextBox);
      base.Controls.Add(StartDateTimePicker);
      base.Controls.Add(label6);
      base.Controls.Add(label5);
      base.Controls.Add(label4);
      base.Controls.Add(ExtraDataTextBox);
      base.Controls.Add(label3);
      base.Controls.Add(DirectionComboBox);
      base.Controls.Add(label2);
      base.Controls.Add(CausesActivityComboBox);
      base.Controls.Add(label1);
      base.Controls.Add(CallIdTextBox);
      base.Name = "CallActivityForm";
      this.Text = "CallActivityForm";
      CallerGroupBox.ResumeLayout(false);
      CallerGroupBox.PerformLayout();
      CalledGroupBox.ResumeLayout(false);
      CalledGroupBox.PerformLayout();
      base.ResumeLayout(false);
      base.PerformLayout();
    }
  }
}
