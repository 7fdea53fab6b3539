/*
 * A fixed-size dialog collects an employee number and an employee name. Its OK and Cancel buttons
 * close the dialog with the matching DialogResult. The caller reads the two values through
 * read-only properties after the dialog returns.
 */
using System.Drawing;
using System.Windows.Forms;

namespace BIMS_APPFormControlLibary.ApplicationForms
{
    /// <summary>
    /// 设置员工：输入员工工号与姓名
    /// </summary>
    public class SetEmployeeForm : Form
    {
        private readonly TextBox txtBox_EmployeeID = new TextBox();
        private readonly TextBox txtBox_EmployeeName = new TextBox();

        public SetEmployeeForm()
        {
            Label label1 = new Label() { Text = "员工工号:", Location = new Point(12, 15), AutoSize = true };
            Label label2 = new Label() { Text = "员工姓名:", Location = new Point(12, 45), AutoSize = true };
            txtBox_EmployeeID.SetBounds(80, 12, 140, 21);
            txtBox_EmployeeName.SetBounds(80, 42, 140, 21);
            // Setting DialogResult on a button closes a modal dialog with that result, so no click
            // handlers are needed.
            Button btOK = new Button() { Text = "确定", DialogResult = DialogResult.OK, Bounds = new Rectangle(64, 76, 75, 24) };
            Button btCancel = new Button() { Text = "取消", DialogResult = DialogResult.Cancel, Bounds = new Rectangle(145, 76, 75, 24) };

            this.Controls.AddRange(new Control[] { label1, txtBox_EmployeeID, label2, txtBox_EmployeeName, btOK, btCancel });
            // With these two assignments, Enter acts as OK and Esc acts as Cancel.
            this.AcceptButton = btOK;
            this.CancelButton = btCancel;
            this.ClientSize = new Size(236, 112);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            // CenterParent only takes effect when the dialog is shown with ShowDialog and has an
            // owner.
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "添加员工";
        }

        /// <summary>
        /// Both properties read the text boxes live and do no validation, so they can return empty
        /// strings. Read them after ShowDialog returns OK.
        /// </summary>
        public string EmployeeID
        {
            get { return txtBox_EmployeeID.Text; }
        }

        public string EmployeeName
        {
            get { return txtBox_EmployeeName.Text; }
        }
    }
}
