/*
 * Modal dialog for a whole number from 0 to 10000, titled with the given name; OK and Cancel close
 * it with the matching DialogResult, and the caller then reads Duration.
 */
using System.Windows.Forms;

namespace Valvador
{
    // 期間を設定するダイアログ
    internal class FormSetDuration : Form
    {
        internal NumericUpDown numericDuration = new NumericUpDown();

        internal FormSetDuration(int duration, string name)
        {
            this.Text = name;
            // Maximum is raised before Value is set, because NumericUpDown defaults to 0–100 and a
            // larger duration would throw ArgumentOutOfRangeException.
            this.numericDuration.Maximum = 10000;
            this.numericDuration.Value = duration;

            Button buttonOK = new Button() { Text = "OK", DialogResult = DialogResult.OK };
            Button buttonCancel = new Button() { Text = "キャンセル", DialogResult = DialogResult.Cancel };
            FlowLayoutPanel panel = new FlowLayoutPanel() { Dock = DockStyle.Fill };
            panel.Controls.AddRange(new Control[] { this.numericDuration, buttonOK, buttonCancel });
            this.Controls.Add(panel);
            this.AcceptButton = buttonOK;
            this.CancelButton = buttonCancel;
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.ClientSize = new System.Drawing.Size(300, 36);
        }

        // 選ばれた期間
        internal int Duration
        {
            get { return (int)this.numericDuration.Value; }
        }
    }
}
