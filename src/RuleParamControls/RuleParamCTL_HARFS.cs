/*
 * Edits the HARFS rule's smile confidence, typed as a whole percent and stored in the rule as a
 * fraction. ImportRuleParam and ExportRuleParam convert between the two forms. Each first checks
 * that the rule is not null and is of type bHARFS; if not, it shows a message box and returns
 * false.
 */
using System;
using System.Windows.Forms;

using BIMS_GlobalSTR;

namespace BIMS_SceneControls.RuleParamControls
{
    public partial class RuleParamCTL_HARFS : UserControl, IRuleParamCTL
    {
        public RuleParamCTL_HARFS()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 微笑置信度
        /// </summary>
        public int smileParam
        {
            // Text that is not a 32-bit integer, including empty text, reads as 40, which is also
            // the designer's default.
            get 
            {
                int _i;
                if (Int32.TryParse(this.txBox_smileParam.Text, out _i))
                {
                    return _i;
                }
                else
                {
                    return 40;
                }
            }
            set { this.txBox_smileParam.Text = value.ToString(); }
        }

        /// <summary>
        /// 重置输入参数
        /// </summary>
        /// <returns></returns>
        public bool ResetRuleParam()
        {
            // Uses the same 40 as the designer default and the parse fallback.
            this.smileParam = 40;
            return true;
        }
        /// <summary>
        /// 设置是否可以编辑
        /// </summary>
        /// <param name="_bEnable"></param>
        /// <returns></returns>
        public bool SetRuleParamEditEnable(bool _bEnable)
        {
            this.txBox_smileParam.Enabled = _bEnable;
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
                System.Windows.Forms.MessageBox.Show("向HARFS规则参数视图导入参数时出错：参数为空", "错误提示");
                return false;
            }
            if (_ruleObject.RuleType != GSTR_eVACoreRuleType.bHARFS)
            {
                System.Windows.Forms.MessageBox.Show("向HARFS规则参数视图导入参数时出错：参数类型不匹配", "错误提示");
                return false;
            }
            GSTR_VACoreRuleHARFS _rule = (GSTR_VACoreRuleHARFS)_ruleObject;
            // Converts the fraction to a percent, and the cast drops the decimals: 0.4 gives 40,
            // and 0.555 gives 55.5, which becomes 55.
            this.smileParam = (int)(_rule.smilePra*100);
            return true;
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
                System.Windows.Forms.MessageBox.Show("从HARFS规则参数视图导出参数时出错：参数为空", "错误提示");
                return false;
            }
            if (_ruleObject.RuleType != GSTR_eVACoreRuleType.bHARFS)
            {
                System.Windows.Forms.MessageBox.Show("从HARFS规则参数视图导出参数时出错：参数类型不匹配", "错误提示");
                return false;
            }
            int _tmpInt = this.smileParam;
            // The check runs on the parsed value, so text that does not parse reads as 40 and
            // passes. On failure the text is selected and focused, and the rule is left unchanged.
            if (_tmpInt < 1 || _tmpInt > 99)
            {
                System.Windows.Forms.MessageBox.Show("从HARFS规则参数视图导出参数时出错：微笑检测置信度值在[1,99]之间", "错误提示");
                this.txBox_smileParam.SelectAll();
                this.txBox_smileParam.Focus();
                return false;
            }
            GSTR_VACoreRuleHARFS _rule = (GSTR_VACoreRuleHARFS)_ruleObject;
            // The 1.0f forces float division: 40 gives 0.4, whereas integer division would give 0.
            _rule.smilePra = this.smileParam*1.0f/100;
            return true;
        }


    }
}
