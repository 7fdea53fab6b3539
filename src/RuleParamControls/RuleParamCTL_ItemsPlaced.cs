/*
 * Shows the employee ID and name for an items-placed rule. The designer disables both text boxes,
 * so values arrive only from the add-employee dialog or from ImportRuleParam. ExportRuleParam
 * writes the values back into the rule. Both import and export reject a null rule, or one whose
 * type is not bItemsPlaced, by showing a message box and returning false.
 */
using System;
using System.Windows.Forms;

using BIMS_GlobalSTR;

namespace BIMS_SceneControls.RuleParamControls
{
    public partial class RuleParamCTL_ItemsPlaced : UserControl, IRuleParamCTL
    {
        public RuleParamCTL_ItemsPlaced()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 员工ID
        /// </summary>
        public string EmployeeId
        {
            get { return this.txtBox_EmployeeIdParam.Text; }
            // The setter calls ToString on the value, so assigning null throws a
            // NullReferenceException, for example when ImportRuleParam copies a null field from
            // the rule.
            set { this.txtBox_EmployeeIdParam.Text = value.ToString(); }
        }
        /// <summary>
        /// 员工姓名
        /// </summary>
        public string EmployeeName
        {
            get { return this.txtBox_EmployeeNameParam.Text; }
            set { this.txtBox_EmployeeNameParam.Text = value.ToString(); }
        }
        /// <summary>
        /// 重置输入参数
        /// </summary>
        /// <returns></returns>
        public bool ResetRuleParam()
        {
            // Uses empty strings rather than null because the setters call ToString on the value.
            this.EmployeeId = "";
            this.EmployeeName = "";
            return true;
        }
        /// <summary>
        /// 设置是否可以编辑
        /// </summary>
        /// <param name="_bEnable"></param>
        /// <returns></returns>
        public bool SetRuleParamEditEnable(bool _bEnable)
        {
            // Only the button is toggled, because the text boxes stay disabled either way.
            this.btnAddRuleEmployeeInfo.Enabled = _bEnable;
            return true;
        }
        /// <summary>
        /// 导入参数到View
        /// </summary>
        /// <param name="_ruleObject"></param>
        /// <returns></returns>
        public bool ImportRuleParam(GSTR_VACoreRuleModel _ruleObject)
        {
            if (null == _ruleObject)
            {
                System.Windows.Forms.MessageBox.Show("向物品摆放规则参数视图导入参数时出错：参数为空", "错误提示");
                return false;
            }
            if (_ruleObject.RuleType != GSTR_eVACoreRuleType.bItemsPlaced)
            {
                System.Windows.Forms.MessageBox.Show("向物品摆放规则参数视图导入参数时出错：参数类型不匹配", "错误提示");
                return false;
            }
            else
            {
                GSTR_VACoreRuleItemsPlaced _rule = (GSTR_VACoreRuleItemsPlaced)_ruleObject;
                EmployeeId = _rule.EmployeeId;
                EmployeeName = _rule.EmployeeName;
                return true;
            }
        }
        /// <summary>
        /// 从View视图导出参数
        /// </summary>
        /// <param name="_ruleObject"></param>
        /// <returns></returns>
        public bool ExportRuleParam(GSTR_VACoreRuleModel _ruleObject)
        {
            if (null == _ruleObject)
            {
                System.Windows.Forms.MessageBox.Show("从物品摆放规则参数视图导出参数时出错：参数为空", "错误提示");
                return false;
            }
            if (_ruleObject.RuleType != GSTR_eVACoreRuleType.bItemsPlaced)
            {
                System.Windows.Forms.MessageBox.Show("从物品摆放规则参数视图导出参数时出错：参数类型不匹配", "错误提示");
                return false;
            }
            else
            {
                GSTR_VACoreRuleItemsPlaced _rule = (GSTR_VACoreRuleItemsPlaced)_ruleObject;
                // SourceId gets the same value as EmployeeId. Empty fields are not checked and are
                // written as empty strings.
                _rule.SourceId = EmployeeId;
                _rule.EmployeeId = EmployeeId;
                _rule.EmployeeName = EmployeeName;
                return true;
            }
        }

        /// <summary>
        /// 添加员工
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnAddRuleEmployeeInfo_Click(object sender, EventArgs e)
        {
            // The modal dialog is disposed by the using block. The ID and name are read before
            // that, and only when the dialog returns OK, so cancelling keeps the current values.
            using (BIMS_APPFormControlLibary.ApplicationForms.SetEmployeeForm _setEmployeeForm = new BIMS_APPFormControlLibary.ApplicationForms.SetEmployeeForm())
            {
                _setEmployeeForm.TopLevel = true;
                if (System.Windows.Forms.DialogResult.OK == _setEmployeeForm.ShowDialog())
                {
                    EmployeeId = _setEmployeeForm.EmployeeID;
                    EmployeeName = _setEmployeeForm.EmployeeName;
                }
            }
        }
    }
}
