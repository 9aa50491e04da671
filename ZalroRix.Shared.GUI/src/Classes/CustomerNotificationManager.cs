/*
 * Holds the settings for a customer notification dialog and wires its two buttons onto a WinForms
 * form. The settings are a title, a position, a size, a content address and two button
 * descriptions. The constructor fills fixed defaults. A caller then passes each dialog button with
 * its NotificationButton to SetButtonProperties, which either labels the button and lets the
 * NotificationButton attach its behaviour, or hides it. NotificationButton parses its link once,
 * at construction, and keeps the parse error message instead of throwing, so the problem surfaces
 * only when the link button is clicked.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;

using System.Drawing;

namespace ZalroRix.Shared.GUI.Classes
{
	/// <summary>
	/// Class handling the infrastructure to put customer notification on the taborder.
	/// </summary>
	internal class CustomerNotificationManager
	{
		internal CustomerNotificationManager()
		{
			Titel = "Software Update";
			Location = new Point(100, 100);
			DialogSize = new Size(1000, 700);
			ContentUri = new Uri("http://www.20min.ch/");
			LeftButton = new NotificationButton(ButtonKinds.Cancel);
			RightButton = new NotificationButton(ButtonKinds.Link, "htt//ww.focus.de/");

		}

		internal string Titel { get; set; }
		internal Size DialogSize { get; set; }
		internal Point Location { get; set; }
		internal Uri ContentUri { get; set; }
		internal NotificationButton LeftButton { get; set; }
		internal NotificationButton RightButton { get; set; }

		/// <summary>
		/// A null button makes this do nothing. If only notificationButton is null, the button is
		/// hidden and disabled, which leaves a one-button dialog.
		/// </summary>
		internal void SetButtonProperties(Form dialog, Button button, NotificationButton notificationButton)
		{
			if (button != null && notificationButton != null)
			{
				button.Text = notificationButton.Text;
				notificationButton.SetAction(dialog, button);
			}
			else
			{
				if (button != null)
				{
					button.Visible = false;
					button.Enabled = false;
				}
			}
		}


		internal enum ButtonKinds
		{
			Ok,
			Cancel,
			Link
		}

		internal class NotificationButton
		{
			/// <summary>
			/// Chains with an empty link, so ActionLink and LinkErrorMessage both stay null.
			/// </summary>
			internal NotificationButton(ButtonKinds kind)
				: this(kind, string.Empty)
			{

			}
			/// <summary>
			/// A link that the Uri constructor rejects leaves ActionLink null and records the
			/// exception text instead. Text is chosen from Kind, and each defined kind sets it.
			/// </summary>
			internal NotificationButton(ButtonKinds kind, string actionLink)
			{
				this.Kind = kind;

				//BEWARE just to be careful we don't crash here because of invalid input(parameter)
				if (!string.IsNullOrEmpty(actionLink))
				{
					try
					{
						this.ActionLink = new Uri(actionLink);
					}
					catch (Exception ex)
					{
						this.LinkErrorMessage = string.Format("{0} is not a valid Uri. Reason: {1}", actionLink, ex.Message);
					}
				}
				switch (this.Kind)
				{
					case ButtonKinds.Ok:
						this.Text = "Ok";
						break;
					case ButtonKinds.Cancel:
						this.Text = "Cancel";
						break;
					case ButtonKinds.Link:
						this.Text = "Go to";
						break;
				}
			}
			internal ButtonKinds Kind { get; set; }
			internal string Text { get; set; }
			internal Uri ActionLink { get; set; }

			private string LinkErrorMessage { get; set; }

			/// <summary>
			/// A Cancel button only becomes the form's CancelButton, so WinForms cancel handling
			/// closes the dialog. An Ok button gets a handler that sets DialogResult.OK and closes
			/// the form. A Link button gets a handler only when it has a link or a stored error;
			/// otherwise clicking it does nothing. Each call adds another handler, so calling this
			/// twice runs the action twice.
			/// </summary>
			internal void SetAction(Form form, Button button)
			{
				if (form != null && button != null)
				{
					if (this.Kind == ButtonKinds.Cancel)
					{
						form.CancelButton = button;
					}
					else if (this.Kind == ButtonKinds.Ok)
					{
						button.Click += delegate(object sender, EventArgs e)
						{
							form.DialogResult = DialogResult.OK;
							form.Close();
						};
					}
					else if (this.Kind == ButtonKinds.Link)
					{
						if (this.ActionLink != null || !string.IsNullOrEmpty(this.LinkErrorMessage))
						{
							button.Click += delegate(object sender, EventArgs e)
							{
								//prevents that Showing a modal dialog from a topmost window leaves the main window unreachable.                                                                        
								form.TopMost = false;
								// A stored parse error is shown instead of navigating, because
								// ActionLink is null in that case.
								if (!string.IsNullOrEmpty(this.LinkErrorMessage))
								{
									MessageBox.Show(form, LinkErrorMessage, "Link error", MessageBoxButtons.OK, MessageBoxIcon.Error);
								}
								else
								{
									try
									{
										// Any exception from starting the address is reported in a
										// message box and not propagated.
										Process.Start(this.ActionLink.ToString());
									}
									catch (Exception ex)
									{
										string message = string.Format("Navigation to {0} failed because of an error.\n\r{1}", this.ActionLink.ToString(), ex.Message); ;
										MessageBox.Show(form, message, "Navigation error", MessageBoxButtons.OK, MessageBoxIcon.Error);
									}
								}
							};
						}
					}
				}
			}
		}
	}
}
