/*
 * Shows one contact in a window whose title follows that contact's name and department. When the
 * embedded preview fragment raises ContactChanged, the form stops listening to the old contact's
 * PropertyChanged, subscribes to the new one and rebuilds the title, so later edits to the contact
 * also refresh it. Closing the form drops the last subscription.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using IXRIRIX.Common;
using IXRIRIX.Common.Branding;
using IXRIRIX.Common.Extensions;
using IXRIRIX.Common.Localization;
using IXRIRIX.Common.Presentation;
using IXRIRIX.Common.Windows.Components;
using IXRIRIX.Common.Windows.Extensions;
using IXRIRIX.Presentation.Windows.Fragments;

namespace IXRIRIX.Presentation.Windows.Views
{
	using EventArgs = System.EventArgs;
	[ViewBehaviour(ViewCreationMethod.Creatable)]
	[BrandableProperty("Icon", "ContactFormWindowIconImage")]
	[BrandableProperty("MinimumSize", "ContactWindowMinSize")]
	[BrandableField("BackColor", "ContactWindowBackColor", [nameof(contactFullPreviewControlFragment1)])]
	public partial class ContactFormView : FormView
	{
		private const int WS_EX_COMPOSITED = 0x02000000;

		private Action _detachContact;

		public ContactFormView(IViewPresenter presenter)
		{
			InitializeComponent();

			this.ApplyBranding();

			presenter.View = this;
		}

		protected override CreateParams CreateParams
		{
			get
			{
				var createParams = base.CreateParams;
				// WS_EX_COMPOSITED makes Windows paint the form and its children double-buffered,
				// which cuts flicker when the docked fragment redraws.
				createParams.ExStyle |= WS_EX_COMPOSITED;
				return createParams;
			}
		}

		public override IEnumerable<IFragment> Fragments => [contactFullPreviewControlFragment1];

		private void contactFullPreviewControlFragment1_ContactChanged(object sender, EventArgs e)
		{
			// Detaching first stops the previous contact from calling UpdateContact after it has
			// been replaced.
			_detachContact?.Invoke();
			_detachContact = null;
			var contact = contactFullPreviewControlFragment1.Contact;
			if (contact != null)
			{
				contact.PropertyChanged += ContactOnPropertyChanged;
				// The lambda captures this contact instance, so the same object is detached later,
				// even after the fragment's Contact has changed.
				_detachContact = () => contact.PropertyChanged -= ContactOnPropertyChanged;
			}
			UpdateContact();
		}

		private void UpdateContact()
		{
			var name = contactFullPreviewControlFragment1.Contact?.Name;
			var department = contactFullPreviewControlFragment1.Contact?.Department;

			// For example, name "Ann" and department "Sales" give "Contact: Ann Sales" with the
			// translated label; with no contact both parts are empty.
			Text = $"{(string)(TranslatedString)"Contact"}: {name} {department}";
		}

		private void ContactOnPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			UpdateContact();
		}

		protected override void OnFormClosed(FormClosedEventArgs e)
		{
			// Unsubscribing here keeps the contact from holding a reference to the closed form.
			_detachContact?.Invoke();
			_detachContact = null;
			base.OnFormClosed(e);
		}
	}
}
