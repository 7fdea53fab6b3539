using BIMS_GlobalSTR;

namespace BIMS_SceneControls.RuleParamControls
{
    /// <summary>
    /// Contract for rule editor panels; ExportRuleParam writes into the caller's model rather than
    /// returning a new one, so callers pass and keep the same object.
    /// </summary>
    public interface IRuleParamCTL
    {
        /// <summary>
        /// 重置规则参数
        /// </summary>
        bool ResetRuleParam();

        /// <summary>
        /// 设置规则参数是否可编辑
        /// </summary>
        bool SetRuleParamEditEnable(bool _bEnable);

        /// <summary>
        /// 导入规则参数
        /// </summary>
        bool ImportRuleParam(GSTR_VACoreRuleModel _ruleObject);

        /// <summary>
        /// 导出规则参数，通过导出到同一规则Model对象，返回Model对象的方式
        /// </summary>
        bool ExportRuleParam(GSTR_VACoreRuleModel _ruleObject);
    }
}
