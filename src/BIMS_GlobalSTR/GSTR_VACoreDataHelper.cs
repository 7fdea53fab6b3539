/*
 * Maps each rule type to its concrete rule class, its counter position and its display name. It
 * also copies rules as new objects of the same type, and converts a per-type rule number into one
 * shared graph ID.
 */
namespace BIMS_GlobalSTR
{
    public static class GSTR_VACoreDataHelper
    {
        //复制规则对象（同类型的新对象）
        public static GSTR_VACoreRuleModel CopyVACoreRuleObject(GSTR_VACoreRuleModel _rule)
        {
            // A null rule gives a null copy instead of throwing.
            if (null == _rule)
            {
                return null;
            }
            // A new object of the rule's own type is created, so the virtual Copy also copies that
            // type's own fields.
            GSTR_VACoreRuleModel _copy = CreateVACoreRuleObject(_rule.RuleType);
            _copy.Copy(_rule);
            return _copy;
        }

        //创建指定类型的规则对象（bNULL返回null）
        public static GSTR_VACoreRuleModel CreateVACoreRuleObject(GSTR_eVACoreRuleType _type)
        {
            // Only the two concrete types are mapped. bNULL and unknown values give null.
            switch (_type)
            {
                case GSTR_eVACoreRuleType.bHARFS:
                    return new GSTR_VACoreRuleHARFS();
                case GSTR_eVACoreRuleType.bItemsPlaced:
                    return new GSTR_VACoreRuleItemsPlaced();
                default:
                    return null;
            }
        }

        //规则类型在7个计数器中的位置（0~6），未知类型返回-1
        public static int GetVACoreID(GSTR_eVACoreRuleType _type)
        {
            switch (_type)
            {
                case GSTR_eVACoreRuleType.bHARFS:
                    return 0;
                case GSTR_eVACoreRuleType.bItemsPlaced:
                    return 1;
                default:
                    return -1;
            }
        }

        /// <summary>
        /// Gives the display text for a rule type. Every other value gives the "unknown rule" text.
        /// </summary>
        public static string RuleTypeTransToChinese(GSTR_eVACoreRuleType _type)
        {
            switch (_type)
            {
                case GSTR_eVACoreRuleType.bHARFS:
                    return "人体行为分析规则";
                case GSTR_eVACoreRuleType.bItemsPlaced:
                    return "物品摆放分析规则";
                default:
                    return "未知规则";
            }
        }

        //规则编号转换为绘图编号：规则编号加上排在其类型之前的各类型规则数
        public static int DecodeRuleID(GSTR_eVACoreRuleType _type, int _ruleID, int[] _nums)
        {
            int _graphID = _ruleID;
            // Adds the counts of all types placed before this one. For bItemsPlaced with rule 2
            // and _nums[0] 3, the result is 5. _nums needs at least as many entries as the type's
            // position, and unknown types return _ruleID unchanged.
            for (int i = 0; i < GetVACoreID(_type); i++)
            {
                _graphID += _nums[i];
            }
            return _graphID;
        }
    }
}
