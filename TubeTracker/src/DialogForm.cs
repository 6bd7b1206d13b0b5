/*
 * Base class for the small windows. Subclasses call SetText and AddRow in their constructors and
 * override Save. Clicking OK, or pressing Enter through AcceptButton, runs Save, and
 * DialogResult.OK is set only when Save returns true, which closes a modal dialog. Fail shows a
 * message and returns false, so a Save can end with return Fail(...). Cancel or Escape closes the
 * window with Cancel and never calls Save.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace TubeTracker
{
    /// <summary>
    /// The plain layout the small windows share: a heading, a description, labelled rows and the
    /// OK and Cancel buttons; OK runs Save, which closes the window with OK when it returns true.
    /// </summary>
    public class DialogForm : Form
    {
        protected readonly Label lblTitle = new Label { Dock = DockStyle.Top, Height = 28, Font = new Font("Segoe UI", 12F, FontStyle.Bold) };
        protected readonly Label lblDescription = new Label { Dock = DockStyle.Top, Height = 36 };
        /// <summary>
        /// Two columns: AddRow puts the label in the first and the control in the second, filling
        /// row by row.
        /// </summary>
        protected readonly TableLayoutPanel rows = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, AutoScroll = true };
        protected readonly Button btnOK = new Button { Text = "OK", Width = 90 };
        /// <summary>
        /// Because Cancel carries DialogResult.Cancel, clicking it closes a modal form without any
        /// handler.
        /// </summary>
        protected readonly Button btnCancel = new Button { Text = "Cancel", Width = 90, DialogResult = DialogResult.Cancel };

        public DialogForm()
        {
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 36, FlowDirection = FlowDirection.RightToLeft };
            buttons.Controls.Add(btnCancel);
            buttons.Controls.Add(btnOK);
            // btnOK has no DialogResult of its own, so the window stays open unless Save returns
            // true.
            btnOK.Click += (sender, e) =>
            {
                if (Save())
                {
                    DialogResult = DialogResult.OK;
                }
            };
            // WinForms docks the control added last first, so the title lands at the very top, the
            // description below it, the buttons at the bottom, and the rows fill what is left.
            Controls.Add(rows);
            Controls.Add(buttons);
            Controls.Add(lblDescription);
            Controls.Add(lblTitle);
            Padding = new Padding(10);
            BackColor = Color.FromArgb(33, 35, 60);
            ForeColor = Color.White;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = false;
            MinimizeBox = false;
            AcceptButton = btnOK;
            CancelButton = btnCancel;
            ClientSize = new Size(520, 220);
        }

        public void SetText(string title, string description)
        {
            Text = title;
            lblTitle.Text = title;
            lblDescription.Text = description;
        }

        /// <summary>
        /// Returns the same control with its own type, so callers keep a typed field; the label's
        /// top margin of 7 lines it up with the control beside it.
        /// </summary>
        protected T AddRow<T>(string label, T control) where T : Control
        {
            control.Dock = DockStyle.Fill;
            control.ForeColor = Color.Black;
            control.BackColor = Color.White;
            rows.Controls.Add(new Label { Text = label, AutoSize = true, Margin = new Padding(3, 7, 3, 3) });
            rows.Controls.Add(control);
            return control;
        }

        /// <summary>
        /// The base Save accepts without any checks.
        /// </summary>
        protected virtual bool Save()
        {
            return true;
        }

        protected static bool Fail(string message, string caption)
        {
            MessageBox.Show(message, caption, MessageBoxButtons.OK, MessageBoxIcon.Information);
            return false;
        }
    }
}
